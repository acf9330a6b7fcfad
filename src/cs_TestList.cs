/*
 * Keeps a high-score list in the PlayerPrefs key "HighScore" as JSON. Start loads and replaces the
 * list when the stored text parses. saveScores wraps the current list in a ScoreList and writes it
 * back.
 */
using UnityEngine;

using System;

using System.Collections.Generic;

public class cs_TestList : MonoBehaviour
{
	[System.Serializable]    // JsonUtility に渡したい場合は [System.Serializable] を付ける必要がある
	public class ScoreEntry
	{
		public string name;
		public int score;
	}

	[System.Serializable]
	class ScoreList
	{
		/// <summary>
		/// JsonUtility cannot serialise a bare List at the top level, so the list is wrapped in
		/// this class as a field.
		/// </summary>
		public List<ScoreEntry> entries = new List<ScoreEntry>();
	}

	public List<ScoreEntry> highScore = new List<ScoreEntry>();
	

	
	void saveScores()
	{
		ScoreList data = new ScoreList();
		// Stores a reference to highScore, not a copy. The JSON reflects the list as it is at the
		// moment ToJson runs.
		data.entries = highScore;
		
		PlayerPrefs.SetString( "HighScore", JsonUtility.ToJson( data ) );    // ここがシリアライズ化
	}
	
	
	// use for initialization
	void Start()
	{
		// ロードした文字列が空じゃなかったとき
		string loadString = PlayerPrefs.GetString( "HighScore" );
		// The key is empty on the first run, so the default empty list is kept.
		if( !String.IsNullOrEmpty( loadString ) ) {
			ScoreList data = null;
			// Malformed JSON makes FromJson throw ArgumentException. That is swallowed, data stays
			// null, and highScore keeps its current contents.
			try {
				data = JsonUtility.FromJson<ScoreList>( loadString );
			} catch( ArgumentException ) {
			}
			if( data != null && data.entries != null ) {
				highScore = data.entries;
			}
		}
		
	}
	
	// update is called once per frame
	void Update()
	{
		
	}
}
