using UnityEngine;

/// <summary>
/// Holds only the handler slots; nothing here calls them, so mobile input does nothing unless code
/// elsewhere invokes the slots.
/// </summary>
public class MobileInput : MonoBehaviour {

    public delegate void InputMethod();	    /**< 引数無し入力メソッド*/

    /**< 入力アクションのメソッド*/
    public InputMethod  inputDown;          /*! マウスの左ボタンが【押された瞬間】に実行*/
    public InputMethod  inputPress;         /*! マウスの左ボタンが【押され続けてる間】実行*/
    public InputMethod  inputRelease;       /*! マウスの左ボタンが【離された瞬間】実行*/
    public InputMethod  inputDeathBlow;     /*! 必殺技の入力時に実行*/
    public InputMethod  inputOpenOptionWindow;  /*! EscapeKeyが【押された瞬間】実行*/
    public InputMethod  inputMouseSave;         /*! マウスの位置を保存するメソッド*/
    public InputMethod  inputInitMouseData;     /*! マウスの位置を保存データを初期化*/

    public InputMethod inputMissionButton;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
