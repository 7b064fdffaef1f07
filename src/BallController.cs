/*
 * Drives the ball from input handlers registered in Start. Holding the input places the ball
 * relative to where the hold began. Releasing pushes it along the flick direction, scaled by the
 * power setting. A separate input spends a credit to play the special move. The canthrow flag
 * gates initializing, positioning and throwing. Update clears it once forward speed reaches the
 * threshold, and GameRuler sets it again through CanThrowOn when it resets the ball. throwflag
 * records that the hold's starting point has been captured, and each throw clears it.
 */
using UnityEngine;

public class BallController : MonoBehaviour
{
    /// <summary>
    /// Once forward (z) velocity reaches this value, canthrow is cleared and further press, down
    /// and release input is ignored until CanThrowOn runs.
    /// </summary>
    private const float CAN_RE_THROW_SPEED  = 15.0f;

    [SerializeField] private Rigidbody  rigidBody;
    [SerializeField] private InputManager   inputManager;
    [SerializeField] private GameParameter  gameParameter;
    [SerializeField] private float  ballZValue;
    [SerializeField] private DeathBlowPlayer deathBlow;
    [SerializeField] private bool   throwflag  = false;
    [SerializeField] private bool   canthrow    = true;
    private Vector3 prevMousePosition;

    // Use this for initialization
    void Start()
    {
        inputManager.SetExecInputPressMethod(ExecuteSetBallPosition);
        inputManager.SetExecInputDownMethod(ExecuteBallInitialize);
        inputManager.SetExecInputReleaseMethod(ExecuteThrowBall);
        inputManager.SetExecInputDeathBlowMethod(ActiveDeathBlow);
    }

    // Update is called once per frame
    void Update()
    {
        if (canthrow == true)
        {
            if (rigidBody.velocity.z >= CAN_RE_THROW_SPEED)
            {
                canthrow = false;
            }
        }
    }

    /** @brief ボールを初期化するメソッドを実行 */
    void ExecuteBallInitialize()
    {
        if (canthrow == false) return;

        // Zeroing velocity on the initial press stops any leftover motion before the ball is
        // positioned for the next throw.
        rigidBody.velocity  = Vector3.zero;
        Debug.Log("ボール初期化");
    }

    /** @brief ボールを動かすメソッドを実行 */
    void ExecuteSetBallPosition()
    {
        if (canthrow == false) return;
        //移動前のマウス座標はフリックの開始基準として記録しておく
        if (throwflag == false)
        {
            // The first call of a hold stores the starting point, and later calls of the same hold
            // measure the drag from it.
            prevMousePosition   = Input.mousePosition;
            //マウスカーソル座標を画面中心起点に設定（移動量へ変換する為）
            prevMousePosition.x -= Screen.width * 0.5f;
            prevMousePosition.y -= Screen.height * 0.5f;

            throwflag   = true;
        }
        //マウスカーソル座標を画面中心起点に設定（移動量へ変換する為）
        Vector3 mousePosition   = Input.mousePosition;
        mousePosition.x -= Screen.width * 0.5f;
        mousePosition.y -= Screen.height * 0.5f;

        //位置の調整
        mousePosition -= prevMousePosition;
        mousePosition *= 0.01f;
        mousePosition.y *= gameParameter.HeightScrollPercentage;
        mousePosition.y += 0.7f;

        SetThrowPosition(mousePosition);
    }

    /** @brief ボールを投げるメソッドを実行 */
    void ExecuteThrowBall(){

        if (canthrow == false) return;

        Vector3 flickDirection  = inputManager.GetFlickDirection();
        flickDirection          *= gameParameter.PlayerPower;

        ThrowBall(flickDirection);
        // Cleared so the next hold captures a fresh starting point.
        throwflag   = false;
    }

    /** @brief ボールの投球位置を設定 */
    public void SetThrowPosition(Vector3 throwPosition)
    {
        if (canthrow == false) return;
        // z is fixed to the serialized lane depth, so dragging moves the ball only across and up.
        throwPosition.z         = ballZValue;
        transform.position      = throwPosition;
    }

    /** @brief ボールに力を加える */
    /*
     * @param force 加える力
     */
    private void ThrowBall(Vector3 force)
    {
        // Uses the default force mode, so the flick vector times PlayerPower is applied as a force
        // for this physics step.
        rigidBody.AddForce(force);
    }

    /** @brief 必殺技の実行 */
    public void ActiveDeathBlow()
    {
        //必殺技を気軽に打てないように
        if (gameParameter.DeathBlowCredit >= 1)
        {
            // This path does not check canthrow. With the default credit of 1, only the first call
            // plays; later calls do nothing until the credit is raised.
            deathBlow.Play();

            //クレジットを消費
            gameParameter.DeathBlowCredit--;
        }
    }

    public void CanThrowOn()
    {
        // Called from GameRuler.RepopBall after the ball is put back at its start position.
        canthrow    = true;
    }
}
