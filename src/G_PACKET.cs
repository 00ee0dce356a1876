/*
 * Declares plain serializable data holders whose public fields carry values by name, such as error
 * codes, nicknames, levels, ranks and scores. G_PACKET itself is an empty component. Most values
 * are strings, including numbers like GEM and SCORE.
 */
using UnityEngine;

public class G_PACKET : MonoBehaviour {

}

[System.Serializable]
public class C_Login {

	public string ErrorCode;
	public string Time;
	public string Ver;
}

[System.Serializable]
public class C_CharacterGet {

	public string DBErorr;
}
[System.Serializable]
public class C_INFO 
{
	public string ErrorCode;
	public string NICK;
	public string GEM;
	public string TOTAL;
	public string NUM;
	public string LV;
	public string EXP;
	// 캐릭터 개인데이터
	public C_CHAP[] CHAP;
	
	[System.Serializable]
	public struct C_CHAP
	{
		public string LV;
		public string EXP;
		public string NUM;
	}
}

[System.Serializable]
public class C_VS_UPDATE 
{
	public string ErrorCode;
}
[System.Serializable]
public class C_VS
{
	public string ErrorCode;
	public string MYNICK;
	/// <summary>
	/// MYRANK and ARANK.NUM are ints, unlike the other numeric values, so they must be filled with
	/// numbers.
	/// </summary>
	public int MYRANK;
	public string MYSCORE;
	public string TOTAL;
	public string MYID;
	public string MYINFO;
	public string YOUID;
	public string YOUNICK;
	public string YOUINFO;
	public string WINLOSE;
	public ARANK[] RANK;
	[System.Serializable]
	public struct ARANK
	{
		public int NUM;
		public string NICK;
		public string SCORE;
	}

}

[System.Serializable]
public class C_VS_SC_MYINFO
{
	public string NICK;
	public string SCORE;
}

[System.Serializable]
public class C_VS_ENEMYINFO
{
	public string INFO;
}
