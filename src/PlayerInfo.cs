/*
 * Keeps the current score plus a serializable best score and gold, saved to and loaded from
 * PlayerPrefs as XML. Setting Score goes through BestScore, which raises bNewRecord only when the
 * best score rises.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour
{
	[System.Serializable]
	public class Data
	{
		public int		bestScore;
		public int		gold;
		
		public Data()
		{
			bestScore = 0;
			gold = 0;
		}
	}
	
	public int			score;
	public bool			bNewRecord = false;
	
	public Data			data = new Data();
	
	public int Score { get { return score; } set { score = value; BestScore = score; } }
	/// <summary>
	/// Example: best 100, score 120 sets the flag and best becomes 120; a later score of 90 clears
	/// the flag.
	/// </summary>
	public int BestScore { get { return data.bestScore; } set { bNewRecord = false; if (data.bestScore < value) { bNewRecord = true; data.bestScore = value; } } }
	public int Gold { get { return data.gold; } set { data.gold = value; } }
	
	public void NewInfo()
	{
		data = new Data();
	}
	
	public void SaveInfo()
	{
		string data_string = XMLSerializer.Serialize<Data>(data);
		
		PlayerPrefs.SetString("PlayerInfo", data_string);
	}
	
	public void LoadInfo()
	{
		string data_string = PlayerPrefs.GetString("PlayerInfo", string.Empty);
		
		// With no saved entry the current data is kept.
		if (data_string != string.Empty)
		{
			data = XMLSerializer.Deserialize<Data>(data_string);
			
			Debug.Log(string.Format("BestScore: {0}", data.bestScore));
		}
	}
}
