using System.Collections.Generic;

/// <summary>
/// Lazy singleton over the saved pet list. petList is dataAI.petList itself, so level and lock
/// changes made here are saved with the rest of dataAI.
/// </summary>
public class PetManager
{
	public List<PetXmlConfigData> petList;
	private static PetManager _instance;

	private PetManager()
	{
		init();
	}

	public static PetManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new PetManager();
			}
			return _instance;
		}
	}

	protected void init()
	{
		petList = DataManager.instance.dataAI.petList;
		// A non-empty list read from the save keeps its progress; otherwise one entry per
		// configured pet. A pet whose lockAttr sets no lock_type is owned from the start at level
		// 0, the others start at level -1 (not bought).
		if (GameDataManager.getInstance().IsJson && petList.Count > 0)
		{
			return;
		}
		Schemas.PetConfigPetAttr[] petArr = PetConfig.getAll();
		for (int i = 0; i < petArr.Length; i++)
		{
			bool isOwned = petArr[i].lockAttr == null || petArr[i].lockAttr.lock_type == 0;
			PetXmlConfigData data = new PetXmlConfigData();
			data.id = petArr[i].id;
			data.level = isOwned ? 0 : -1;
			data.isLock = isOwned;
			petList.Add(data);
		}
	}

	/// <summary>
	/// Id of the pet taken along, kept in dataAI.pet_id.
	/// </summary>
	public int nowID
	{
		get { return DataManager.instance.dataAI.pet_id; }
		set { DataManager.instance.dataAI.pet_id = value; }
	}

	/// <summary>
	/// Sets the pet's level and refreshes its ability rows; level 0 or more means owned, so
	/// raising a bought pet from -1 to 0 unlocks it.
	/// </summary>
	public void upLevel(int id, int newLevel)
	{
		petList[id].level = newLevel;
		petList[id].isLock = newLevel >= 0;
	}
}
