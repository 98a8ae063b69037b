/// <summary>
/// One saved character: id, level (-1 = not bought) and isLock (true = owned). Setting id or level
/// resolves the config rows for them, so the two always match.
/// </summary>
public class CharacterXmlConfigData
{
	private int _id;
	private int _level = -1;
	public bool isLock;
	public Schemas.CharacterConfigCharacterAttr characterConfigData;
	//当前等级的能力
	public Schemas.CharacterConfigCharacterAttrAbility characterConfigData_Ability;
	//下一等级的能力
	public Schemas.CharacterConfigCharacterAttrAbility characterConfigData_Ability_next;

	public int id
	{
		get { return _id; }
		set
		{
			_id = value;
			characterConfigData = CharacterConfig.findAttrById(_id);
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
		if (characterConfigData == null)
		{
			characterConfigData_Ability = null;
			characterConfigData_Ability_next = null;
			return;
		}
		characterConfigData_Ability = CharacterConfig.findAttrByAbility(_id, _level);
		characterConfigData_Ability_next = CharacterConfig.findAttrByAbility(_id, _level + 1);
	}
}
