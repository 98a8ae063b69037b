/// <summary>
/// One saved pet: id, level (-1 = not bought) and isLock (true = owned). Setting id or level
/// resolves the config rows for them, so the two always match.
/// </summary>
public class PetXmlConfigData
{
	private int _id;
	private int _level = -1;
	public bool isLock;
	public Schemas.PetConfigPetAttr petConfigData;
	//当前亲密度等级的能力
	public Schemas.PetConfigPetAttrAbility petConfigData_Ability;
	//下一等级的能力
	public Schemas.PetConfigPetAttrAbility petConfigData_Ability_next;

	public int id
	{
		get { return _id; }
		set
		{
			_id = value;
			petConfigData = PetConfig.findAttrById(_id);
			findAbility();
		}
	}

	public int level
	{
		get { return _level; }
		set
		{
			_level = value;
			findAbility();
		}
	}

	private void findAbility()
	{
		if (petConfigData == null)
		{
			petConfigData_Ability = null;
			petConfigData_Ability_next = null;
			return;
		}
		petConfigData_Ability = PetConfig.findAttrByAbility(_id, _level);
		petConfigData_Ability_next = PetConfig.findAttrByAbility(_id, _level + 1);
	}
}
