/*
 * Lazily built static tag sets: eatable holds Env and Player, while transparentable and envs hold
 * only Env. Each set is created on first read and then shared.
 */
using UnityEngine;

public class Tags 
{
	static StringSet eatable_ = null;
	static StringSet transparentable_;
	static StringSet envs_;
	public static StringSet eatable
	{
		get
		{
			if (eatable_ == null)
			{
				eatable_ = new StringSet();
				eatable_.Add("Env");
				eatable_.Add("Player");
			}
			return eatable_;
		}
	}

	public static StringSet transparentable
	{
		get
		{
			if (transparentable_ == null)
			{
				transparentable_ = new StringSet();
				transparentable_.Add("Env");
			}
			return transparentable_;
		}
	}

	public static StringSet envs
	{
		get
		{
			if (envs_ == null)
			{
				envs_ = new StringSet();
				envs_.Add("Env");
			}
			return envs_;
		}
	}
}
