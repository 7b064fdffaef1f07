using UnityEngine;

/** @brief PC用の入力 : マウスとキーで MobileInput の入力スロットを呼び出す */
public class PCInput : MobileInput {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        //マウスの左ボタンが押された瞬間
        if (Input.GetMouseButtonDown(0))
        {
            ExecInputMethod(inputInitMouseData);
            ExecInputMethod(inputDown);
        }
        //マウスの左ボタンが押され続けている間
        if (Input.GetMouseButton(0))
        {
            ExecInputMethod(inputMouseSave);
            ExecInputMethod(inputPress);
        }
        //マウスの左ボタンが離された瞬間
        if (Input.GetMouseButtonUp(0))
        {
            ExecInputMethod(inputRelease);
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            ExecInputMethod(inputDeathBlow);
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ExecInputMethod(inputOpenOptionWindow);
        }
        if (Input.GetKeyDown(KeyCode.Return))
        {
            ExecInputMethod(inputMissionButton);
        }
	}

    /** @brief 登録されている入力メソッドを実行 */
    /*
     * @param method 入力メソッド(未登録の場合は何もしない)
     */
    private void ExecInputMethod(InputMethod method)
    {
        if (method != null)
        {
            method();
        }
    }
}
