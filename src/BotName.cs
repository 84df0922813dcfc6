/*
 * Produces random display names for bots. Three static name lists are each built the first time
 * they are needed by their Create method. The list is then cached in a private static field, so
 * every later read through the matching property returns the same list instance. GetRandomName is
 * the entry point: one random roll chooses between a single entry of the nickname list, taken
 * about four times in five, and a first name joined by one space to a separately drawn second
 * name. Every draw uses UnityEngine.Random, so results follow Unity's shared random state and any
 * seed set on it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds no instance state; every member that does work is static, so callers use the class name
/// directly rather than an instance.
/// </summary>
public class BotName
{
	/// <summary>
	/// Backing caches for the three properties below. Each stays null until its property is first
	/// read, and the property then fills it once from the matching Create method. The fields are
	/// private and only the getters assign them, so a built list is kept for as long as these
	/// static fields live.
	/// </summary>
	private static List<string> firstNamesList_=null;
	private static List<string> secondNamesList_=null;
	private static List<string> internetNicksList_=null;

	/// <summary>
	/// Empty constructor; creating an instance sets up nothing, since the name lists live in static
	/// fields shared by all callers.
	/// </summary>
	public BotName ()
	{

	}

	/// <summary>
	/// Builds the first-name list on the first read and returns the cached instance after that. The
	/// list itself is handed out, not a copy, so an Add or Remove by a caller changes what later
	/// GetRandomName calls can return.
	/// </summary>
	public static List<string> firstNamesList {
		get{
			if(firstNamesList_==null) firstNamesList_=CreateFirstNameList();
			return firstNamesList_;
		}
	}

	/// <summary>
	/// Same pattern as firstNamesList, backed by secondNamesList_ and CreateSecondNameList. It is
	/// built only when GetRandomName first takes the full-name branch or a caller reads it.
	/// </summary>
	public static List<string> secondNamesList {
		get{
			if(secondNamesList_==null) secondNamesList_=CreateSecondNameList();
			return secondNamesList_;
		}
	}

	/// <summary>
	/// Same pattern for nicknames. GetRandomName reads this property twice in one expression; only
	/// the first read runs CreateInternetNicksList, and the second finds the cached list.
	/// </summary>
	public static List<string> internetNicksList {
		get{
			if(internetNicksList_==null) internetNicksList_=CreateInternetNicksList();
			return internetNicksList_;
		}
	}

	/// <summary>
	/// Returns one bot name, either a nickname or a two-part name. Each call draws fresh numbers
	/// and nothing here tracks names already given out, so repeated calls can return the same name.
	/// </summary>
	public static string GetRandomName(){
		// Unity's float Range includes both ends, so the roll lies in [0, 1] and exceeds 0.2 about
		// 80% of the time, which returns a nickname. For example, a roll of 0.57 returns a
		// nickname, while 0.13 or exactly 0.2 falls through to the full-name path. The int Range
		// overload excludes its upper bound, so the index falls in 0..Count-1. This holds only
		// while the list has at least one entry: for an empty list the draw yields 0 and the
		// indexer throws.
		if(UnityEngine.Random.Range(0.0f,1.0f)>0.2f) return internetNicksList[UnityEngine.Random.Range(0,internetNicksList.Count)];
		// Reached only when the roll was 0.2 or lower. The two indices are drawn separately, so
		// any first name can pair with any second name.
		int f=UnityEngine.Random.Range(0,firstNamesList.Count);
		int s=UnityEngine.Random.Range(0,secondNamesList.Count);

		// Joins the two parts with a single space, so f = 0 and s = 0 give "Aaron Abramson". Some
		// words appear in both lists, such as Simon, Howard and Owen, so a result like "Simon
		// Simon" is possible.
		return firstNamesList[f]+" "+secondNamesList[s];
	}



	/// <summary>
	/// Builds a new list on every call. Only the firstNamesList getter stores the result, so
	/// calling this directly gives a separate list that the cache never sees. The entries run
	/// alphabetically, but order has no effect on selection because GetRandomName picks an index
	/// uniformly.
	/// </summary>
	public static List<string> CreateFirstNameList(){
		List<string> n=new List<string>();

		n.Add ("Aaron");
		n.Add ("Adam");
		n.Add("Alan");
		n.Add ("Albert");
		n.Add ("Alex");
		n.Add("Alexander");
		n.Add ("Alfred");
		n.Add ("Andrew");
		n.Add ("Andy");
		n.Add ("Anthony");
		n.Add ("Arnold");
		n.Add ("Arthur");
		n.Add ("Barry");
		n.Add ("Ben");
		n.Add ("Benjamin");
		n.Add ("Bernard");
		n.Add ("Bill");
		n.Add ("Billy");
		n.Add ("Bob");
		n.Add ("Bobby");
		n.Add ("Brad");
		n.Add ("Brandon");
		n.Add ("Brian");
		n.Add ("Bruce");
		n.Add ("Bryan");
		n.Add ("Bud");
		n.Add ("Calvin");
		n.Add ("Carl");
		n.Add ("Carlos");
		n.Add ("Charles");
		n.Add ("Charlie");
		n.Add ("Chris");
		n.Add ("Christian");
		n.Add ("Christopher");
		n.Add ("Colin");
		n.Add ("Connie");
		n.Add ("Curtis");
		n.Add ("Dale");
		n.Add ("Dan");
		n.Add ("Daniel");
		n.Add ("Danny");
		n.Add ("Dave");
		n.Add ("David");
		n.Add ("Davis");
		n.Add ("Dean");
		n.Add ("Dennis");
		n.Add ("Derek");
		n.Add ("Dick");
		n.Add ("Don");
		n.Add ("Donald");
		n.Add ("Douglas");
		n.Add ("Duke");
		n.Add ("Dustin");
		n.Add ("Dylan");
		n.Add ("Earl");
		n.Add ("Edgar");
		n.Add ("Edmond");
		n.Add ("Edward");
		n.Add ("Edwin");
		n.Add ("Elton");
		n.Add ("Emmett");
		n.Add ("Eric");
		n.Add ("Ernest");
		n.Add ("Ethan");
		n.Add ("Felix");
		n.Add ("Ferdinand");
		n.Add ("Floyd");
		n.Add ("Francis");
		n.Add ("Frank");
		n.Add ("Fred");
		n.Add ("Frederick");
		n.Add ("Fuller");
		n.Add ("Gary");
		n.Add ("George");
		n.Add ("Gerald");
		n.Add ("Gilbert");
		n.Add ("Glover");
		n.Add ("Gordon");
		n.Add ("Graham");
		n.Add ("Greg");
		n.Add ("Harold");
		n.Add ("Harrison");
		n.Add ("Harry");
		n.Add ("Henry");
		n.Add ("Herbert");
		n.Add ("Howard");
		n.Add ("Jack");
		n.Add ("Jake");
		n.Add ("James");
		n.Add ("Jay");
		n.Add ("Jeff");
		n.Add ("Jerry");
		n.Add ("Jim");
		n.Add ("Joel");
		n.Add ("John");
		n.Add ("Johnny");
		n.Add ("Jon");
		n.Add ("Jonathan");
		n.Add ("Kane");
		n.Add ("Keith");
		n.Add ("Ken");
		n.Add ("Kenneth");
		n.Add ("Kevin");
		n.Add ("Kurt");
		n.Add ("Larry");
		n.Add ("Leo");
		n.Add ("Leonard");
		n.Add ("Louis");
		n.Add ("Lynn");
		n.Add ("Mark");
		n.Add ("Martin");
		n.Add ("Marvin");
		n.Add ("Matt");
		n.Add ("Maurice");
		n.Add ("Max");
		n.Add ("Mel");
		n.Add ("Melvin");
		n.Add ("Michael");
		n.Add ("Mike");
		n.Add ("Nathan");
		n.Add ("Neal");
		n.Add ("Neil");
		n.Add ("Nick");
		n.Add ("Norman");
		n.Add ("Oliver");
		n.Add ("Oscar");
		n.Add ("Osteen");
		n.Add ("Oswald");
		n.Add ("Owen");
		n.Add ("Patrick");
		n.Add ("Paul");
		n.Add ("Pete");
		n.Add ("Peter");
		n.Add ("Phil");
		n.Add ("Philip");
		n.Add ("Ralph");
		n.Add ("Randy");
		n.Add ("Raymond");
		n.Add ("Richard");
		n.Add ("Rick");
		n.Add ("Rob");
		n.Add ("Robert");
		n.Add ("Rodger");
		n.Add ("Roland");
		n.Add ("Ronald");
		n.Add ("Ronnie");
		n.Add ("Roy");
		n.Add ("Sam");
		n.Add ("Samuel");
		n.Add ("Sid");
		n.Add ("Simon");
		n.Add ("Smith");
		n.Add ("Stephen");
		n.Add ("Steve");
		n.Add ("Ted");
		n.Add ("Terry");
		n.Add ("Theodore");
		n.Add ("Thomas");
		n.Add ("Tim");
		n.Add ("Tom");
		n.Add ("Tony");
		n.Add ("Victor");
		n.Add ("Wayne");
		n.Add ("Wilhelm");
		n.Add ("William");
		n.Add ("Willie");
		n.Add ("Wilson");

		return n;
	}

	/// <summary>
	/// Builds a new second-name list on every call; it is stored only when the secondNamesList
	/// getter calls it.
	/// </summary>
	public static List<string> CreateSecondNameList(){
		List<string>n=new List<string> ();

		// Entries alternate between an alphabetical run starting at A and another starting at H,
		// which leaves the list unsorted overall. This does not matter, since picks are made by
		// uniform random index and nothing searches the list.
		n.Add ("Abramson");
		n.Add ("Hoggarth");
		n.Add ("Adamson");
		n.Add ("Holiday");
		n.Add ("Adderiy");
		n.Add ("Holmes");
		n.Add ("Addington");
		n.Add ("Howard");
		n.Add ("Adrian");
		n.Add ("Jacobson");
		n.Add ("Albertson");
		n.Add ("James");
		n.Add ("Aldridge");
		n.Add ("Jeff");
		n.Add ("Allford");
		n.Add ("Jenkin");
		n.Add ("Alsopp");
		n.Add ("Jerome");
		n.Add ("Anderson");
		n.Add ("Johnson");
		n.Add ("Andrews");
		n.Add ("Jones");
		n.Add ("Archibald");
		n.Add ("Keat");
		n.Add ("Arnold");
		n.Add ("Kelly");
		n.Add ("Arthurs");
		n.Add ("Kendal");
		n.Add ("Atcheson");
		n.Add ("Kennedy");
		n.Add ("Attwood");
		n.Add ("Kennett");
		n.Add ("Audley");
		n.Add ("Kingsman");
		n.Add ("Austin");
		n.Add ("Kirk");
		n.Add ("Ayrton");
		n.Add ("Laird");
		n.Add ("Babcock");
		n.Add ("Lamberts");
		n.Add ("Backer");
		n.Add ("Larkins");
		n.Add ("Baldwin");
		n.Add ("Lawman");
		n.Add ("Bargeman");
		n.Add ("Leapman");
		n.Add ("Barnes");
		n.Add ("Leman");
		n.Add ("Barrington");
		n.Add ("Lewin");
		n.Add ("Bawerman");
		n.Add ("Little");
		n.Add ("Becker");
		n.Add ("Livingston");
		n.Add ("Benson");
		n.Add ("Longman");
		n.Add ("Berrington");
		n.Add ("MacAdam");
		n.Add ("Birch");
		n.Add ("MacAlister");
		n.Add ("Bishop");
		n.Add ("MacDonald");
		n.Add ("Black");
		n.Add ("Macduff");
		n.Add ("Blare");
		n.Add ("Macey");
		n.Add ("Blomfield");
		n.Add ("Mackenzie");
		n.Add ("Boolman");
		n.Add ("Mansfield");
		n.Add ("Bootman");
		n.Add ("Marlow");
		n.Add ("Bosworth");
		n.Add ("Marshman");
		n.Add ("Bradberry");
		n.Add ("Mason");
		n.Add ("Bradshaw");
		n.Add ("Mathews");
		n.Add ("Brickman");
		n.Add ("Mercer");
		n.Add ("Brooks");
		n.Add ("Michaelson");
		n.Add ("Brown");
		n.Add ("Miers");
		n.Add ("Bush");
		n.Add ("Miller");
		n.Add ("Calhoun");
		n.Add ("Miln");
		n.Add ("Campbell");
		n.Add ("Milton");
		n.Add ("Carey");
		n.Add ("Molligan");
		n.Add ("Carrington");
		n.Add ("Morrison");
		n.Add ("Carroll");
		n.Add ("Murphy");
		n.Add ("Carter");
		n.Add ("Nash");
		n.Add ("Chandter");
		n.Add ("Nathan");
		n.Add ("Chapman");
		n.Add ("Neal");
		n.Add ("Charlson");
		n.Add ("Nelson");
		n.Add ("Chesterton");
		n.Add ("Nevill");
		n.Add ("Clapton");
		n.Add ("Nicholson");
		n.Add ("Clifford");
		n.Add ("Nyman");
		n.Add ("Coleman");
		n.Add ("Oakman");
		n.Add ("Conors");
		n.Add ("Ogden");
		n.Add ("Cook");
		n.Add ("Oldman");
		n.Add ("Cramer");
		n.Add ("Oldridge");
		n.Add ("Creighton");
		n.Add ("Oliver");
		n.Add ("Croftoon");
		n.Add ("Osborne");
		n.Add ("Crossman");
		n.Add ("Oswald");
		n.Add ("Daniels");
		n.Add ("Outis");
		n.Add ("Davidson");
		n.Add ("Owen");
		n.Add ("Day");
		n.Add ("Page");
		n.Add ("Dean");
		n.Add ("Palmer");
		n.Add ("Derrick");
		n.Add ("Parkinson");
		n.Add ("Dickinson");
		n.Add ("Parson");
		n.Add ("Dodson");
		n.Add ("Pass");
		n.Add ("Donaldson");
		n.Add ("Paterson");
		n.Add ("Donovan");
		n.Add ("Peacock");
		n.Add ("Douglas");
		n.Add ("Pearcy");
		n.Add ("Dowman");
		n.Add ("Peterson");
		n.Add ("Dutton");
		n.Add ("Philips");
		n.Add ("Duncan");
		n.Add ("Porter");
		n.Add ("Dunce");
		n.Add ("Quincy");
		n.Add ("Durham");
		n.Add ("Raleigh");
		n.Add ("Dyson");
		n.Add ("Ralphs");
		n.Add ("Eddington");
		n.Add ("Ramacey");
		n.Add ("Edwards");
		n.Add ("Reynolds");
		n.Add ("Ellington");
		n.Add ("Richards");
		n.Add ("Elmers");
		n.Add ("Roberts");
		n.Add ("Enderson");
		n.Add ("Roger");
		n.Add ("Erickson");
		n.Add ("Russel");
		n.Add ("Evans");
		n.Add ("Ryder");
		n.Add ("Faber");
		n.Add ("Salisburry");
		n.Add ("Fane");
		n.Add ("Salomon");
		n.Add ("Farmer");
		n.Add ("Samuels");
		n.Add ("Farrell");
		n.Add ("Saunder");
		n.Add ("Ferguson");
		n.Add ("Shackley");
		n.Add ("Finch");
		n.Add ("Sheldon");
		n.Add ("Fisher");
		n.Add ("Sherlock");
		n.Add ("Fitzgerald");
		n.Add ("Shorter");
		n.Add ("Flannagan");
		n.Add ("Simon");
		n.Add ("Flatcher");
		n.Add ("Simpson");
		n.Add ("Fleming");
		n.Add ("Smith");
		n.Add ("Ford");
		n.Add ("Stanley");
		n.Add ("Forman");
		n.Add ("Stephen");
		n.Add ("Forster");
		n.Add ("Stevenson");
		n.Add ("Foster");
		n.Add ("Sykes");
		n.Add ("Francis");
		n.Add ("Taft");
		n.Add ("Fraser");
		n.Add ("Taylor");
		n.Add ("Freeman");
		n.Add ("Thomson");
		n.Add ("Fulton");
		n.Add ("Thorndike");
		n.Add ("Galbraith");
		n.Add ("Thornton");
		n.Add ("Gardner");
		n.Add ("Timmons");
		n.Add ("Garrison");
		n.Add ("Tracey");
		n.Add ("Gate");
		n.Add ("Turner");
		n.Add ("Gerald");
		n.Add ("Vance");
		n.Add ("Gibbs");
		n.Add ("Vaughan");
		n.Add ("Gilbert");
		n.Add ("Wainwright");
		n.Add ("Gill");
		n.Add ("Walkman");
		n.Add ("Gilmore");
		n.Add ("Wallace");
		n.Add ("Gilson");
		n.Add ("Waller");
		n.Add ("Gimson");
		n.Add ("Walter");
		n.Add ("Goldman");
		n.Add ("Ward");
		n.Add ("Goodman");
		n.Add ("Warren");
		n.Add ("Gustman");
		n.Add ("Watson");
		n.Add ("Haig");
		n.Add ("Wayne");
		n.Add ("Hailey");
		n.Add ("Webster");
		n.Add ("Hamphrey");
		n.Add ("Wesley");
		n.Add ("Hancock");
		n.Add ("White");
		n.Add ("Hardman");
		n.Add ("WifKinson");
		n.Add ("Harrison");
		n.Add ("Winter");
		n.Add ("Hawkins");
		n.Add ("Wood");
		n.Add ("Higgins");
		n.Add ("Youmans");
		n.Add ("Hodges");
		n.Add ("Young");


		return n;
	}

	/// <summary>
	/// Builds a new nickname list on every call; the internetNicksList getter caches the first one.
	/// GetRandomName returns each entry exactly as written, with no trimming or case change, so the
	/// spacing and capitalisation here are what callers receive.
	/// </summary>
	public static List<string> CreateInternetNicksList(){
		List<string>n=new List<string> ();
		n.Add ("Jazu");
		n.Add ("Jesmi");
		n.Add ("Jeyn");
		n.Add ("Jogas");
		n.Add ("Jwalextell");
		n.Add ("Qag");
		n.Add ("Ttyr");
		n.Add ("Walan");
		n.Add ("Watikalate");
		n.Add ("Wel");
		n.Add ("Whitebeard");
		n.Add ("Wiliniett");
		n.Add ("Winail");
		n.Add ("Winn");
		n.Add ("Winotterin");
		n.Add ("Xangeo");
		n.Add ("Xanzay");
		n.Add ("Zainian");
		n.Add ("Zehaffy");
		// Entries may contain spaces, so a nickname can look like a two-part name even though it
		// comes from this list.
		n.Add ("Zeks Horde");
		n.Add ("Zut");
		n.Add ("Zymbl");
		n.Add ("*Nameless*");
		n.Add ("Cargahibe");
		n.Add ("Ce");
		n.Add ("Centrizius");
		n.Add ("Cerekelv");
		n.Add ("Cia");
		n.Add ("Conjukus");
		n.Add ("Jaberini");
		n.Add ("Jare");
		n.Add ("Jox");
		n.Add ("Qwne");
		n.Add ("Zainn");
		n.Add ("Zololmaran");
		n.Add ("Wanenai");
		n.Add ("ZloyGenii");
		n.Add ("Chillhunter");
		n.Add ("Glei");
		n.Add ("godlike");
		n.Add ("Goldendragon");
		n.Add ("Goltikree");
		n.Add ("Gri");
		n.Add ("heart of sky");
		n.Add ("Hiclerlsi");
		n.Add ("hulk");
		n.Add ("Ichalote");
		n.Add ("Iseared");
		n.Add ("jorik");
		n.Add ("Kahavor");
		// This entry keeps its trailing space, and nothing on the way to GetRandomName's result
		// removes it.
		n.Add ("Kaim ");
		n.Add ("Katius");
		n.Add ("Kazijora");
		n.Add ("Kegal");
		n.Add ("kewdiepie");
		n.Add ("LadyShlak");
		n.Add ("Lestony");
		n.Add ("LeXXXuS");
		n.Add ("Llathidan");
		n.Add ("Lli");
		n.Add ("Madi");
		n.Add ("Maman");
		n.Add ("Mamuro");
		n.Add ("Mautaxe");
		n.Add ("Molace");
		n.Add ("Molotok");
		n.Add ("Mullador");
		n.Add ("Perdana");
		n.Add ("Quellik");
		n.Add ("skyjettttt");
		n.Add ("Steel balls");
		n.Add ("Terr");
		n.Add ("Trash Obsession");
		n.Add ("Villo");
		n.Add ("Warianys");
		n.Add ("WinDImmortaL");
		n.Add ("Yla");
		n.Add ("Zadora");
		n.Add ("6snake6");
		n.Add ("Abandoned");
		n.Add ("Abuseyourdna");
		n.Add ("Adrierdin");
		n.Add ("Alianyau");
		n.Add ("Alsardin");
		n.Add ("Shazel");
		n.Add ("Shem");
		n.Add ("Shezokha");
		n.Add ("Shistus");
		n.Add ("Shliffiana");
		n.Add ("Shomeshet");
		n.Add ("Shou");
		n.Add ("showtime");
		n.Add ("Siatanni");
		n.Add ("SiIеnt");
		n.Add ("Silver Globol");
		n.Add ("Silverbrew");
		n.Add ("Silvermaster");
		n.Add ("Simple fellow");
		n.Add ("SING");
		n.Add ("Sinredeemer");
		n.Add ("Siralune");
		n.Add ("Siramath");
		n.Add ("Sirara");
		n.Add ("Siratius");
		n.Add ("Sironynyr");
		n.Add ("Skiletus");
		n.Add ("Skilkancar");
		n.Add ("Skrimpak");
		n.Add ("skriper");
		n.Add ("SkroN");
		n.Add ("Skunk Black");
		n.Add ("Skyway");
		n.Add ("SlingFire");
		n.Add ("Slowly writer");
		n.Add ("Small Black");
		n.Add ("SmEsH");
		n.Add ("Snake Rocking");
		n.Add ("snowball");
		n.Add ("Snowseeker");
		n.Add ("Snowskin");
		n.Add ("sobolica");
		n.Add ("Sorryyy");
		n.Add ("SoSok");
		n.Add ("spacebreeze");
		n.Add ("spark");
		n.Add ("Spilberg");
		n.Add ("Stanober");
		n.Add ("Steamy Ibis");
		n.Add ("Steelcaster");
		n.Add ("Steelraven");
		n.Add ("Steelrunner");
		n.Add ("Sti");
		n.Add ("Stick");
		n.Add ("Still In Mind");
		n.Add ("Stoneshaper");
		n.Add ("Stonewing");


		// Later entries are appended in further groups that do not continue the alphabetical order
		// above. An entry's position in the list has no effect on how often it is picked.
		n.Add ("Mariwyn");
		n.Add ("MARK BEN FORD");
		n.Add ("Marr");
		n.Add ("Mash");
		n.Add ("Mataxe");
		n.Add ("Matty");
		n.Add ("Maucage");
		n.Add ("Mave");
		n.Add ("Mavegar");
		n.Add ("Mavegelv");
		n.Add ("Maveri");
		n.Add ("Mavivasa");
		n.Add ("Maximilianishe");
		n.Add ("Mayno");
		n.Add ("Mazuzahn");
		n.Add ("Mbon");
		n.Add ("ME");
		n.Add ("MEGA FREEDY");
		n.Add ("MegaStar");
		n.Add ("MeGa_NunC");
		n.Add ("Mejora");
		n.Add ("Melipra");
		n.Add ("melody of you");
		n.Add ("Memuro");
		n.Add ("Meri");
		n.Add ("Mettiarrb");
		n.Add ("Mezilabar");
		n.Add ("Meztihn");
		n.Add ("Meztisho");
		n.Add ("Mightdragon");
		n.Add ("Mightsinger");
		n.Add ("Mikale");
		n.Add ("Mikarr");
		n.Add ("Mildorah");
		n.Add ("Milleynti");
		n.Add ("MilsoN");
		n.Add ("Minha");
		n.Add ("mIni-Like");
		n.Add ("Minnai");
		n.Add ("misery");
		n.Add ("MisTereO");
		n.Add ("MisterMax");
		n.Add ("MisterQweene");
		n.Add ("Mitars Riders");
		n.Add ("Mitynarit");
		n.Add ("Mmsa");
		n.Add ("Modifyn");
		n.Add ("Modigas");
		n.Add ("Modimeena");
		n.Add ("Modred");
		n.Add ("Mogelv");
		n.Add ("Mohn");
		n.Add ("Mojar");
		n.Add ("Mojind");
		n.Add ("Monam");
		n.Add ("Monin");
		n.Add ("Gentleman");
		n.Add ("Ger");
		n.Add ("Gerceytone");
		n.Add ("Getaianne");
		n.Add ("Gholbimand");
		n.Add ("Gholbirdred");
		n.Add ("Gholbirius");
		n.Add ("Gholbithris");
		n.Add ("Ghordana");
		n.Add ("Giamah");
		n.Add ("Gietadia");
		n.Add ("Gigafish");
		n.Add ("Ginaun");
		n.Add ("Gio");
		n.Add ("Gir");
		n.Add ("Gldasiy");
		n.Add ("Globus");
		n.Add ("Gna");
		n.Add ("Gnng");
		n.Add ("GODMAX");
		n.Add ("Gogal");
		n.Add ("Gogul");
		n.Add ("Gold as Heart");
		n.Add ("Gold Crown");
		n.Add ("Goldcrusher");
		n.Add ("Golden freddi");
		n.Add ("Golden Lama");
		n.Add ("Goldenfang");
		n.Add ("Goldfury");
		n.Add ("Goll");
		n.Add ("Goltigor");
		n.Add ("Goltizuru");
		n.Add ("Gom");
		n.Add ("GoodBuyMyFriends");
		n.Add ("GoodLike");
		n.Add ("Goodman");
		n.Add ("Gorisar");
		n.Add ("Gosar");
		n.Add ("Gralmeena");
		n.Add ("Gralsa");
		n.Add ("grand star");
		n.Add ("Granijurus");
		n.Add ("Granirad");
		n.Add ("Grarana");
		n.Add ("Grari");
		n.Add ("Gravelblade");
		n.Add ("great ant");
		n.Add ("greatest");
		n.Add ("greed style");
		n.Add ("Gribandis");
		n.Add ("griby taet led");
		n.Add ("Grillador");
		n.Add ("Grinin");
		n.Add ("Grokinos");

		// Another appended group. Because every list position has an equal chance, any text added
		// more than once would be picked proportionally more often.
		n.Add ("Auridora");
		n.Add ("Authis");
		n.Add ("avanger");
		n.Add ("Beahelm");
		n.Add ("Bele");
		n.Add ("Ber");
		n.Add ("Beranyle");
		n.Add ("Berenn");
		n.Add ("Berkohi");
		n.Add ("Bil");
		n.Add ("Binar");
		n.Add ("BlackBerry");
		n.Add ("Black_Hawk_Down");
		n.Add ("BlessСhild");
		n.Add ("Bludsong");
		n.Add ("Boraston");
		n.Add ("Bragis");
		n.Add ("Breder");
		n.Add ("Bremar");
		n.Add ("Brialelis");
		n.Add ("Broadcaster");
		n.Add ("Burgas");
		n.Add ("Buridora");
		n.Add ("Burilar");
		n.Add ("Buzatus");
		n.Add ("Dakora");
		n.Add ("Damdyagab");
		n.Add ("Debeme");
		n.Add ("Deeroman");
		n.Add ("Delagamand");
		n.Add ("Delari");
		n.Add ("Delirium");
		n.Add ("Deorro");
		n.Add ("DESTROYER");
		n.Add ("Dibei");
		n.Add ("Dodo");
		n.Add ("Dogrel");
		n.Add ("Doomredeemer");
		n.Add ("Dr.What");
		n.Add ("Eigeni");
		n.Add ("Eigonn");
		n.Add ("EROROHALO");
		n.Add ("Fenrinos");
		n.Add ("Flathan");
		n.Add ("Flower");
		n.Add ("Gadar");
		n.Add ("Gajurus");
		n.Add ("Gashakar");
		n.Add ("Global Progression");
		n.Add ("Goktilar");
		n.Add ("Golkis");
		n.Add ("Gozragore");
		n.Add ("Impala Frozen");
		n.Add ("inetserfer");
		// Returns the finished list. Its size sets the upper bound passed to Random.Range in
		// GetRandomName, so new entries added above join the random choice with no other change
		// needed.
		return n;
	}

}
