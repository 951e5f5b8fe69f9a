using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankSystem : MonoBehaviour
{
	public class RankSystemData
	{
		public int					registryHighScoreCount = 10;
		public List<int>			RankScoreList = new List<int>(0);
		
		public RankSystemData() {}
		
		public RankSystemData(int count)
		{
			registryHighScoreCount = count;
			Init();
		}
		
		private void Init()
		{
			RankScoreList.Clear();
			for (int i = 0; i < registryHighScoreCount; ++i)
			{
				RankScoreList.Add(0);
			}
		}
	}
	
	/// <summary>
	/// Compares in descending order, for BinarySearch only: equal values never return 0, so it never
	/// finds a match and equal scores are inserted as extra entries. List.Sort can't use it.
	/// </summary>
	class HighComparer : IComparer<int>
	{
		public HighComparer() {}
		
		public int Compare(int x, int y)
		{
			if (x < y) return 1;
			if (x > y) return -1;
			
			return -1;
		}
	}
	
	public int				registryHighScoreCount = 10;
	public RankSystemData	data = new RankSystemData(10);
	
	public int RegistryRankScore(int score)
	{
		HighComparer comparer = new HighComparer();
		
		SortHighScoreList();
		// A negative result is the complement of the insert point, e.g. -3 means insert at 2.
		int index = data.RankScoreList.BinarySearch(score, comparer);
		
		Debug.Log(string.Format("HighScoreList.BinarySearch: {0} ~{1}", index, ~index));
		
		if (index < 0)
		{	//if the item is not present, the return value is the bitwise complement ( ~ operator in C#) of the index of the first larger item in the list
			int position = ~index;
			// insert the item at this position
			data.RankScoreList.Insert(position, score);
		}
				
		// 허용된 점수보다 많은 점수를 삭제한다.
		if (data.registryHighScoreCount < data.RankScoreList.Count)
		{
			Debug.Log(string.Format("registryHighScoreCount: {0}\nRemove Count: {1}", 
				data.registryHighScoreCount - 1,
				(data.RankScoreList.Count - data.registryHighScoreCount)));
			
			// Everything from position registryHighScoreCount onward is removed, e.g. 11 entries
			// with a limit of 10 removes one.
			data.RankScoreList.RemoveRange(data.registryHighScoreCount, data.RankScoreList.Count - data.registryHighScoreCount);
		}
		
		return 0;
	}
	
	public void SortHighScoreList()
	{
		data.RankScoreList.Sort((x, y) => y.CompareTo(x));
	}
	
	public void NewRankScore()
	{
		// A new list is filled with zeros, which counts as scores when ranking.
		data = new RankSystemData(registryHighScoreCount);
	}
	
	public void SaveRankScoreList()
	{
		string data_string = XMLSerializer.Serialize<RankSystemData>(data);
		
		PlayerPrefs.SetString("RankList", data_string);
	}
	
	public void LoadRankScoreList()
	{
		string data_string = PlayerPrefs.GetString("RankList", string.Empty);
		
		if (data_string != string.Empty)
		{
			data = XMLSerializer.Deserialize<RankSystemData>(data_string);
		}
	}
}
