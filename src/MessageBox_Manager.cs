/*
 * Plays a scenario one message at a time. TextView(Tag) loads and splits the file, and LineView
 * puts the line's first two columns into C_MainControlData, calls the derived class's background
 * and text hooks, and then shows the third column. Update reveals one more character each frame.
 * Event_Tap completes the line, moves to the next one, or after the last line hands control to
 * Vi_SendMessage_Event.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The adventure's text engine: a scenario is Resources/Adventure/&lt;Tag&gt;, one message a line,
/// "Background<TAB>EventType<TAB>Text". The derived class sets the backgrounds and the events.
/// </summary>
public class MessageBox_Manager : MonoBehaviour
{
	[SerializeField]
	protected GameObject	goMessageBoxParent	= null;
	[SerializeField]
	private Text			MessageText			= null;

	protected bool				TapSoundPlay		= true;
	protected MainControlData	C_MainControlData	= new MainControlData();

	private string[]		Lines		= new string[0];
	private int				LineNo		= 0;
	private string			ViewText	= string.Empty;
	private int				ViewCount	= 0;
	private bool			AnimationFlg	= false;

	public class MainControlData
	{
		public string	EventType			= string.Empty;
		public string	BackgroundParameter	= string.Empty;
	}

	private void Awake()
	{
		Vi_Awake();
	}

	protected virtual void Vi_Awake() {}
	protected virtual void Vi_SetTextViewData() {}
	protected virtual void Vi_Setting_Background() {}
	protected virtual void Vi_SendMessage_Event() {}

	///	シナリオの表示：Tag のファイルを読み、最初の行を表示
	public void TextView(string Tag, bool r_AnimationFlg)
	{
		TextAsset	Scenario	= Resources.Load("Adventure/" + Tag, typeof(TextAsset)) as TextAsset;
		Lines	= new string[0];
		if(null == Scenario) {
			Debug.LogError("TextView No Scenario >> " + Tag);
		} else {
			// Splitting on both CR and LF with RemoveEmptyEntries means CRLF files and blank lines
			// yield no empty messages.
			Lines	= Scenario.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		}
		LineNo			= 0;
		AnimationFlg	= r_AnimationFlg;

		if(0 < Lines.Length) {
			LineView();
		}
	}

	private void LineView()
	{
		// Each line needs at least two tabs, because Column[2] is read without a length check.
		string[]	Column	= Lines[LineNo].Split('\t');
		C_MainControlData.BackgroundParameter	= Column[0];
		C_MainControlData.EventType				= Column[1];
		Vi_Setting_Background();
		Vi_SetTextViewData();
		TextView(Column[2], AnimationFlg, 0);
	}

	///	生のテキストを表示：AnimationFlg なら１フレームに１文字ずつ
	public void TextView(string r_Text, bool r_AnimationFlg, int r_NameNo)
	{
		ViewText			= r_Text;
		// With animation on, "The night..." starts at 0 characters, and three Update frames later
		// the box shows "The". With animation off, the whole text is shown at once.
		ViewCount			= r_AnimationFlg ? 0 : r_Text.Length;
		MessageText.text	= ViewText.Substring(0, ViewCount);
	}

	private void Update()
	{
		if(ViewCount < ViewText.Length) {
			MessageText.text	= ViewText.Substring(0, ++ViewCount);
		}
	}

	///	タップ：表示中なら全文、表示済みなら次の行、最後の行の後はイベントへ
	public void Event_Tap()
	{
		if(TapSoundPlay) {
			AudioManager.Instance._Play("SE_ButtonTap");
		}
		// The flag is set back after every tap, so a derived class that clears it mutes only the
		// next tap.
		TapSoundPlay	= true;

		if(ViewCount < ViewText.Length) {
			ViewCount			= ViewText.Length;
			MessageText.text	= ViewText;
		} else if(++LineNo < Lines.Length) {
			LineView();
		} else {
			Vi_SendMessage_Event();
		}
	}
}
