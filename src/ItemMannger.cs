/// <summary>
/// Lazy singleton that loads the item table the first time it is accessed. Item ids are the
/// indices of itemList: 0..5 are the run props (the six ItemGetNum slots), 6..9 the tools
/// (id - starlessItem_constId is the toolAutoList / usedAutoList slot).
/// </summary>
public class ItemMannger
{
	private static ItemMannger _instance;
	private void init()
	{
		ItemConfig.loadFromLocal();
		itemList = ItemConfig.getAll();
	}

	public static ItemMannger instance
	{
		get {
			if ( _instance == null )
				_instance = new ItemMannger();
			return _instance;
		}
	}

	public ItemMannger()
	{
		init();
	}

	public Schemas.ItemConfigItem[] itemList;

	//道具: 飞行
	public readonly int xiaozhiItem_constId = 0;
	//超人
	public readonly int wangdaoItem_constId = 1;
	//吸星星
	public readonly int lianggeItem_constId = 2;
	//攻击
	public readonly int laoguoItem_constId = 3;
	//双倍星星
	public readonly int xiaotianItem_constId = 4;
	//抵挡
	public readonly int jiaoshouItem_constId = 5;

	//工具: 明日无星(星星2倍)
	public readonly int starlessItem_constId = 6;
	//大奶牛砖(奶度+5)
	public readonly int naeBroadItem_constId = 7;
	//三个爱心包
	public readonly int threeLoveBag_constId = 8;
	//七个爱心包
	public readonly int sevenLoveBag_constId = 9;
}
