/*
 * Builds a ranked score table of monsters each physics step and shows the top entries in pooled UI
 * rows, with the local player's row highlighted. Disp reads live MonsterCon instances, copies them
 * into RecInfo records, sorts them and caches each record in the static lastValues by id.
 * DispLastValues ranks that cache instead, so departed players keep their final score. Both paths
 * hand off to ShowLines, which needs the local player's record to draw anything.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecTable : JackMonoBehaviour {
    /// <summary>
    /// Count of top-ranked rows; the row at this index is reserved for the local player when they
    /// fall outside the top.
    /// </summary>
    public const int useLines= 5;

    public static RecTable inst = null;
    /// <summary>
    /// Static, so it outlives any one table; Disp overwrites entries by id, and only ResetTable
    /// clears it.
    /// </summary>
    public static Dictionary<int, RecInfo> lastValues = new Dictionary<int, RecInfo>();
    public static int ourID = 0;

    public GameObject sampleLine;
    public bool lastValuesOnly;
    public Color otherPlayersBg = Color.black;
    public Color ourPlayerBg = Color.black;
    [System.NonSerialized]
    public RecInfo playerRecInfo;


    public class RecInfo : System.IComparable<RecInfo> {
        public int num;
        public int id;
        public string name;
        public float score;
        public float kills;
        public float rew;

        public RecInfo(int id, string name, float score, int kills) {
            this.id = id;
            this.name = name;
            this.score = score;
            this.kills = kills;
        }

        /// <summary>
        /// Orders by score descending, then id ascending. For example, scores 20 and 10 give 20
        /// first, and equal scores with ids 3 and 7 give id 3 first.
        /// </summary>
        int System.IComparable<RecInfo>.CompareTo(RecInfo otherRec) {
            if(otherRec.score > score) return 1;
            if(otherRec.score < score) return -1;

            if(otherRec.id > id) return -1;
            if(otherRec.id < id) return 1;

            return 0;
        }
    }

    List<RecLine> lines_;
    public List<RecLine> lines {
        get {
            if(lines_ == null) {
                // Clones sampleLine under the same parent until the parent has
                // Config.maxPlayersInRoom children. This runs only on first access, because lines_
                // is cached afterwards.
                for(int i = Config.maxPlayersInRoom - sampleLine.transform.parent.childCount; i > 0; i--) {
                    Instantiate(sampleLine, sampleLine.transform.parent);
                }

                var ls = GetComponentsInChildren<RecLine>();
                lines_ = new List<RecLine>(ls);
                if(lines_.Count != useLines+1) {
                    Debug.LogWarning("The full number of lines for displaying in record table must be equal useLines+1.");
                }
            }
            return lines_;
        }
    }

    private void FixedUpdate() {
        if(!lastValuesOnly) {
            Disp();
        }else {
            DispLastValues();
        }
    }

    public void ResetTable() {
        lastValues = new Dictionary<int, RecInfo>();
    }

    /// <summary>
    /// Ranks every non-null live monster, records the local player's entry, and shows the first
    /// useLines rows.
    /// </summary>
    public void Disp() {
        var infos = new List<RecInfo>();
        playerRecInfo = null;

        ourID = CityMonstersMatchMaker.inst.mineMonsterCon != null ? CityMonstersMatchMaker.inst.mineMonsterCon.id : 0;
        for(int i = 0; i < MonsterCon.all.Count; i++) {
            var con = MonsterCon.all[i];
            if(con != null) {
                var info = new RecInfo(con.id, con.nickName, con.score, con.kills);
                infos.Add(info);

                // Caches the latest values so DispLastValues can still list this monster after it
                // leaves MonsterCon.all.
                lastValues[info.id] = info;

                if(info.id == ourID) {
                    playerRecInfo = info;
                }
            }
        }

        infos.Sort();
        
        int infosCount = infos.Count;
        for(int i = 0; i < infosCount; i++) {
            // Ranks are 1-based. Only the leader gets rew set, to 15; every other entry keeps 0.
            infos[i].num = i + 1;

            if(i == 0) {
                infos[i].rew = 15;
            }
        }

        ShowLines(infos, useLines, playerRecInfo);
    }

    public void DispLastValues() {
        var infos = new List<RecInfo>(lastValues.Values);
        infos.Sort();

        var infosCount = infos.Count;
        for(int i = 0; i < infosCount; i++) {
            infos[i].num = i + 1;

            // playerRecInfo is not cleared here, so it keeps its earlier value if ourID is not in
            // the cache.
            if(infos[i].id == ourID) {
                playerRecInfo = infos[i];
            }
        }

        // Passing the full count as the row limit lists every cached entry, up to the number of
        // pooled lines.
        ShowLines(infos, infosCount, playerRecInfo);
    }

    /// <summary>
    /// Fills the pooled rows in order and deactivates the rows it does not use. It draws nothing
    /// when the player's record is null.
    /// </summary>
    public void ShowLines(List<RecInfo> list, int useLines, RecInfo playerRecInfo) {
        if(playerRecInfo == null) return;

        bool isPlayerShown = false;

        int linesCount = lines.Count;
        for(int i = 0; i < linesCount; i++) {
            var line = lines[i];

            if(i < list.Count && i<useLines) {
                JackUtils.ControllActive(line.gameObject, true);
                var info = list[i];

                line.num = info.num;
                line.playerName = info.name;
                line.playerScore = Mathf.Round(info.score);

                // Only the first row whose id matches gets the player background.
                if(!isPlayerShown && info.id == playerRecInfo.id)
                {
                    isPlayerShown = true;
                    line.imgBg.color = ourPlayerBg;
                }
                else 
                {
                    line.imgBg.color = otherPlayersBg;
                }
            } else if(i == useLines && !isPlayerShown) {
                JackUtils.ControllActive(line.gameObject, true);

                line.num = playerRecInfo.num;
                line.playerName = playerRecInfo.name;
                line.playerScore = Mathf.Round(playerRecInfo.score);
                line.imgBg.color = ourPlayerBg;
            } else {
                JackUtils.ControllActive(line.gameObject, false);
            }
        }
    }
}
