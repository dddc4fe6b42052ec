/*
 * Keeps the player's score, language, ad flag, play count and level in static fields and in a
 * fixed-size binary file under Application.persistentDataPath. Save writes the static values in a
 * fixed order. Load reads them back in the same order only when the file is exactly the record
 * size, and otherwise returns null.
 */
using UnityEngine;
using System.IO;
using System;

//To save to Application.persistentDataPath
public class PersistData : MonoBehaviour
{


	[Serializable]
		public class PlayerData {
			public int Score;
			public int LangID;
	public int ShowAds;

	public int numberOfPlayedTime;
	public int Level;

			}

	/// <summary>
	/// Five Int32 fields of 4 bytes each make 20 bytes; Load rejects a file of any other length.
	/// </summary>
	private const int RecordSize = 5 * sizeof(int);
 
	public static int langID;
	public static int score;
	/// <summary>
	/// Starts at 1, meaning ads on, until Load or RemoveAdsClicked changes it.
	/// </summary>
	public static int showAds =1;

	public static int playedTime;
	public static int Level=1;

	public static void Save() {

		// FileMode.Create truncates an existing file, so each save replaces the whole record.
		FileStream fs = File.Open (Application.persistentDataPath + "/gameInfo.dat", FileMode.Create);


		PlayerData data = new PlayerData ();

		data.LangID = langID;
		data.Score = score;
		data.ShowAds = showAds;
		data.numberOfPlayedTime = playedTime;
		data.Level = Level;

		BinaryWriter bw = new BinaryWriter (fs);
		// This write order must match the ReadInt32 order in Load.
		bw.Write (data.Score);
		bw.Write (data.LangID);
		bw.Write (data.ShowAds);
		bw.Write (data.numberOfPlayedTime);
		bw.Write (data.Level);
		bw.Flush ();
		fs.Close ();
	}

	public static PlayerData Load() {

		if (File.Exists (Application.persistentDataPath + "/gameInfo.dat")) {

			FileStream fs = File.Open (Application.persistentDataPath + "/gameInfo.dat", FileMode.Open, FileAccess.Read, FileShare.Read);

			PlayerData data = null;
			if (fs.Length == RecordSize) {
				BinaryReader br = new BinaryReader (fs);
				data = new PlayerData ();
				data.Score = br.ReadInt32 ();
				data.LangID = br.ReadInt32 ();
				data.ShowAds = br.ReadInt32 ();
				data.numberOfPlayedTime = br.ReadInt32 ();
				data.Level = br.ReadInt32 ();
			}
			fs.Close ();

			if (data == null)
				return null;

			// langID, score, showAds and Level are copied back to the statics. playedTime
			// is left for the caller to set.
			langID = data.LangID;
			score = data.Score ;
			showAds =data.ShowAds;
			Level = data.Level;

			return data;

		}

		return null;
	}

	public static int GetScore()
	{
		return score;
	}

	public static int GetAds()
	{
		return showAds;
	}

}
