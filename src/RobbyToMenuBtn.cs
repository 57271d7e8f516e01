/// <summary>
/// Camp button back to the main menu (GameManager.RobbyToMenu saves the run); shown, hidden and
/// locked as the sleep button.
/// </summary>
public class RobbyToMenuBtn : SleepBtn
{
	public static new RobbyToMenuBtn instance;

	public UILabel lbText;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		lbText.text = LocalData.languagePack.commonDic["go_to_menu"];
	}

	protected override void Go()
	{
		GameManager.instance.RobbyToMenu();
	}
}
