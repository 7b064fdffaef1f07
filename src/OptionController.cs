/*
 * Provides an options panel drawn with immediate-mode GUI sliders for height scale (0 to 1), throw
 * power (0 to 500) and a volume value, plus buttons to close it and return to the Title scene.
 * Start copies the current GameParameter values, binds the option-window input to ShowWidget, and
 * hides the panel. While the object is active, OnGUI and Update run, so slider values are written
 * back into GameParameter every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionController : MonoBehaviour {

    /// <summary>
    /// Slider-side copies of GameParameter values. ShowWidget reloads them before each display so
    /// that reopening does not push old values back.
    /// </summary>
    private float moveHeightPercentage;
    private float playerPower;
    [SerializeField] private GameParameter gameParameter;
    [SerializeField] private InputManager inputManager;
    [SerializeField] private Button closeWidgetButton;
    [SerializeField] private Button quitGameButton;
    [SerializeField] private AudioClip audio;

    /// <summary>
    /// Volume slider value; this component only displays and edits it.
    /// </summary>
    public float hSliderValue = 0;

    // Use this for initialization
    void Start () {

        moveHeightPercentage    = gameParameter.HeightScrollPercentage;
        playerPower             = gameParameter.PlayerPower;
        
        inputManager.SetExecInputOpenOptionWindow(ShowWidget);
        closeWidgetButton.onClick.AddListener(CloseWidget);
        quitGameButton.onClick.AddListener(ToTitle);

        // Hiding the object in Start stops Update and OnGUI until ShowWidget activates it. The
        // input handler can still call ShowWidget while the object is hidden.
        CloseWidget();
    }
	
	// Update is called once per frame
	void Update () {
        // Pushed every frame while active, so it overrides the arrow-key changes in GameParameter.
        // While the panel is hidden, those changes stick, and ShowWidget takes them into the sliders.
        gameParameter.HeightScrollPercentage    = moveHeightPercentage;
        gameParameter.PlayerPower               = playerPower;
	}

    void OnGUI()
    {
        // The layout scales with the screen: controls start at 15% of width, span 70%, and stack
        // in rows 5% of height apart around the vertical centre. Example at 1920x1080: x = 288,
        // width = 1344, and rows 54 px apart.
        Vector2 centerPos = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        var buttonHeight = Screen.height * 0.05f;
        var widthBuffer = Screen.width * 0.7f;
        var shiftwidth = Screen.width * 0.15f;
        GUI.Label(new Rect(shiftwidth, centerPos.y - buttonHeight * 3.0f,
            widthBuffer, widthBuffer * 0.2f), "MoveHightPercentage :" + moveHeightPercentage);
        moveHeightPercentage    = GUI.HorizontalSlider(new Rect(shiftwidth, centerPos.y - buttonHeight * 2.0f,
            widthBuffer, widthBuffer * 0.2f), moveHeightPercentage, 0.0f, 1.0f);
        GUI.Label(new Rect(shiftwidth, centerPos.y - buttonHeight * 1.0f,
            widthBuffer, widthBuffer * 0.2f), "PlayerPower:" + playerPower);
        playerPower             = GUI.HorizontalSlider(new Rect(shiftwidth, centerPos.y,
            widthBuffer, widthBuffer * 0.2f), playerPower, 0.0f, 500.0f);
        GUI.Label(new Rect(shiftwidth, centerPos.y + buttonHeight * 1.0f,
            widthBuffer, widthBuffer * 0.2f), "Volume :" + hSliderValue);
        hSliderValue            = GUI.HorizontalSlider(new Rect(shiftwidth, centerPos.y + buttonHeight * 2.0f,
            widthBuffer, widthBuffer * 0.2f), hSliderValue, 0.0f, 1.0f);
    }

    /** @brief タイトル画面に戻る */
    void ToTitle()
    {
        SceneManager.LoadScene("Title");
    }

    /** @brief ウィジェットを表示 */
    public void ShowWidget()
    {
        //表示前に現在のパラメータをスライダーへ反映
        moveHeightPercentage    = gameParameter.HeightScrollPercentage;
        // Loading before activation ensures that the first Update after showing writes the current
        // values, not the ones from the last close.
        playerPower             = gameParameter.PlayerPower;
        this.gameObject.SetActive(true);
    }

    /** @brief ウィジェットをクローズ */
    void CloseWidget()
    {
        this.gameObject.SetActive(false);
    }
}
