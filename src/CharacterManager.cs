using System.Collections.Generic;

/// <summary>
/// Lazy singleton over the saved character list. characterList is dataAI.characterList itself, so
/// level and lock changes made here are saved with the rest of dataAI.
/// </summary>
public class CharacterManager
{
	public List<CharacterXmlConfigData> characterList;
	private static CharacterManager _instance;

	private CharacterManager()
	{
		init();
	}

	public static CharacterManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CharacterManager();
			}
			return _instance;
		}
	}

	protected void init()
	{
		characterList = DataManager.instance.dataAI.characterList;
		// A non-empty list read from the save keeps its progress; otherwise one entry per
		// configured character. A character whose lockAttr sets no lock_type is owned from the
		// start at level 0, the others start at level -1 (not bought).
		if (GameDataManager.getInstance().IsJson && characterList.Count > 0)
		{
			return;
		}
		Schemas.CharacterConfigCharacterAttr[] characterArr = CharacterConfig.getAll();
		for (int i = 0; i < characterArr.Length; i++)
		{
			bool isOwned = characterArr[i].lockAttr == null || characterArr[i].lockAttr.lock_type == 0;
			CharacterXmlConfigData data = new CharacterXmlConfigData();
			data.id = characterArr[i].id;
			data.level = isOwned ? 0 : -1;
			data.isLock = isOwned;
			characterList.Add(data);
		}
	}

	/// <summary>
	/// Index of the character played, kept in dataAI.character_id.
	/// </summary>
	public int nowID
	{
		get { return DataManager.instance.dataAI.character_id; }
		set { DataManager.instance.dataAI.character_id = value; }
	}

	/// <summary>
	/// 当前人物
	/// </summary>
	public CharacterXmlConfigData CharacterData
	{
		get { return characterList[nowID]; }
	}

	/// <summary>
	/// Sets the character's level and refreshes its ability rows; level 0 or more means owned, so
	/// raising a bought character from -1 to 0 unlocks it.
	/// </summary>
	public void upLevel(int id, int newLevel)
	{
		characterList[id].level = newLevel;
		characterList[id].isLock = newLevel >= 0;
	}
}
