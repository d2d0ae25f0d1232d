/*
 * Keeps the player's progress and settings in a lazily created singleton backed by PlayerPrefs.
 * loadDatas reads the audio switch, the highest available level and the level-completion string
 * into fields. Each setter updates a field and saves it at once. Level completion is held as six
 * ints and stored as a dash-separated string.
 */
using UnityEngine;

public class GameData
{
	private static GameData m_instance = null;

	/// <summary>
	/// PlayerPrefs key names; changing one leaves previously saved values unreachable.
	/// </summary>
	private const string FirstRunKey = "okddf45fg12xc1v5g2asd2df3bg1cxv3asd1asdc";
	private const string AudioSwitchKey = "r7c417ew5f26a1b6fgd458s2a1df5as6d5f454rv";
	private const string MaxAvailableKey = "dfkjksdfj454dgd14545dfg21d5f45dg1ds5gas5";
	private const string CompleteInfoKey = "df478g456df4g56d4sf8ghds5v14a5sd8f4ds845";
	private const string CharacterPositionKey = "df45f4gsdfg14tr125u5kiol4iol255a1cdc12xc";
	private const string CharacterName = "NerdyGirl";
	private GameData()
	{

	}

	public int ToCompleteId = 0;

	public int CurrentLevelId = 1;

	private bool m_FirstRunApp = false;

	private bool m_AudioOn = true;

	/// <summary>
	/// Starts at 1, but loadDatas replaces it with the stored value, or with 0 when nothing is
	/// saved.
	/// </summary>
	private int m_maxAvailableId = 1;

	private int[] m_LevelsCompleteInfo = new int[6];

	public bool AudioOn
	{
		get { return m_AudioOn; }
	}

	public int MaxAvailableId
	{
		get { return m_maxAvailableId; }
	}

	public bool FirstRunApp
	{
		get { return m_FirstRunApp; }
	}

	public static GameData Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new GameData();
			}
			return m_instance;
		}
	}

	public void loadDatas()
	{
		// Audio defaults to on when no value has been saved.
		m_AudioOn = (PlayerPrefs.GetInt(AudioSwitchKey, 1) == 1) ? true : false;
		m_maxAvailableId = PlayerPrefs.GetInt(MaxAvailableKey, 0);
		string levelCompleteInfo = PlayerPrefs.GetString(CompleteInfoKey, string.Empty);
		initCompleteInfo(levelCompleteInfo);
	}

	/// <summary>
	/// levelInfoStr format like this
	/// "1-0-0-0-0-0-"
	/// </summary>
	/// <param name="completeInfoStr"></param>
	private void initCompleteInfo(string completeInfoStr)
	{
		Debug.Log("get completeInfo--------->" + completeInfoStr);
		for (int i = 0; i < m_LevelsCompleteInfo.Length; ++i)
		{
			m_LevelsCompleteInfo[i] = 0;
		}

		// Example: "1-0-1-" splits into "1", "0", "1", "" and yields 1,0,1,0,0,0. The trailing
		// empty piece and any piece past the sixth are skipped, an empty string leaves all zeros,
		// and a non-numeric piece makes int.Parse throw.
		string[] completeInfo = completeInfoStr.Split('-');
		for (int i = 0; i < completeInfo.Length; ++i)
		{
			if (i >= m_LevelsCompleteInfo.Length)
			{
				continue;
			}
			if (completeInfo[i] == null || completeInfo[i].Equals(string.Empty))
			{
				continue;
			}

			int result = int.Parse(completeInfo[i]);
			m_LevelsCompleteInfo[i] = result;
		}
	}

	public bool isFirstRun()
	{
		// Reads PlayerPrefs on every call; a saved 0, or no saved value, means first run.
		return (PlayerPrefs.GetInt(FirstRunKey, 0) == 0) ? true : false;
	}

	public void setFirstRun(bool first)
	{
		// Stored inverted: 0 means still the first run and 1 means the app has already run.
		int value = first ? 0 : 1;
		PlayerPrefs.SetInt(FirstRunKey, value);
		PlayerPrefs.Save();
	}

	public void initGameData()
	{
		// Marks this session as the first run while saving that later launches are not.
		m_FirstRunApp = true;
		setFirstRun(false);
	}

	public void setAudioOn(bool isOn)
	{
		m_AudioOn = isOn;
		int value = isOn ? 1 : 0;
		PlayerPrefs.SetInt(AudioSwitchKey, value);
		PlayerPrefs.Save();
	}

	public bool isLevelComplete(int levelId)
	{
		// levelId is 1-based: values above 6 return false, and values below 1 index outside the
		// array.
		if (levelId > m_LevelsCompleteInfo.Length)
		{
			return false;
		}
		return (m_LevelsCompleteInfo[levelId-1] > 0) ? true : false;
	}

	/// <summary>
	/// construct a complete info string to store
	/// </summary>
	/// <param name="levelId"></param>
	/// <param name="isComplete"></param>
	public void completeLevel(int levelId, int isComplete)
	{
		if (levelId > m_LevelsCompleteInfo.Length)
		{
			return;
		}
		// The raw value is kept in memory, but the saved string holds only 1 or 0. For example, 2
		// stays 2 until the next load and then reads back as 1.
		m_LevelsCompleteInfo[levelId-1] = isComplete;
		string completeInfoStr = string.Empty;
		for(int i=0 ; i<m_LevelsCompleteInfo.Length; ++i)
		{
			if (m_LevelsCompleteInfo[i]>0)
			{
				completeInfoStr += "1-";
			}
			else
			{
				completeInfoStr += "0-";
			}
		}
		Debug.Log("construct completeInfo--------->" + completeInfoStr);
		PlayerPrefs.SetString(CompleteInfoKey, completeInfoStr);
		PlayerPrefs.Save();
	}

	public void setMaxAvailableId(int levelId)
	{
		
		// Negative ids are ignored, while zero is accepted and saved.
		if (levelId < 0)
		{
			
			return;
		}
		m_maxAvailableId = levelId;
		PlayerPrefs.SetInt(MaxAvailableKey, levelId);
		PlayerPrefs.Save();
	}
}
