/*
 * Runs the bowling turns. When the ball's z passes the pin spawner's z, NextTurn scores the throw
 * and counts it. It then either relocates the pins for another throw or moves to the next round,
 * after the set number of throws or after a strike. Each turn next asks MissionObserver to check
 * missions, then returns the ball to its start position and rotation with zero velocity and
 * enables throwing again. Scoring adds the knocked pin count plus bonuses that depend on earlier
 * round results recorded in GameParameter.bowlingParams.
 */
using UnityEngine;


public class GameRuler :MonoBehaviour 
{

    [SerializeField] private GameParameter  gameParameter;
    [SerializeField] private GameObject     ballObj;
    [SerializeField] private MissionObserver missionObserver;
    [SerializeField] private pinSpawner     spawner;
    private Vector3 BallRepopPos;    /*!<ボール初期位置*/

    // Use this for initialization
    void Start()
	{
        // Captured once so RepopBall can return the ball here after every turn.
        BallRepopPos    = ballObj.transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
        //ボールがピンを通り過ぎたらターンを進める
        if (ballObj.transform.position.z > spawner.transform.position.z)
        {
            // NextTurn ends by moving the ball back to its start position, so this fires once per
            // pass of the spawner.
            NextTurn();
        }
	}

    /** @brief ユーザーのスコアを計算する関数 */
    /*
     * @param pins 倒れたピンの数
     */
    public void CalculateUserScore(int pins)
    {
        //全てのピンが倒れた場合
        if (spawner.GetStandPins() == 0)
        {
            // throwCount has not yet been incremented for this throw, so 0 means every pin fell on
            // the round's first throw.
            if (gameParameter.throwCount == 0)
            {
                gameParameter.bowlingParams[gameParameter.GameRound]   = GameParameter.BowlingParam.Strike;
                Debug.Log("ストライク");
            }
            else
            {
                gameParameter.bowlingParams[gameParameter.GameRound]   = GameParameter.BowlingParam.Spare;
                Debug.Log("スペア");
            }
        }
        else
        {
            // Each throw rewrites the current round's entry, so after a second throw it holds the
            // round's final result.
            gameParameter.bowlingParams[gameParameter.GameRound]   = GameParameter.BowlingParam.Default;
        }

        //ゲーム開始ラウンドと現在のラウンドが同様でない場合は得点計算を行う
        if (gameParameter.GameStartRound != gameParameter.GameRound)
        {
            //1つ前のラウンドの確認
            //ストライクの場合
            if (gameParameter.bowlingParams[gameParameter.GameRound - 1] == GameParameter.BowlingParam.Strike)
            {
                // This bonus has no throwCount check, so it is added on every throw of the round
                // after a strike. Example: 7 pins on the first throw after a strike scores 7 here
                // plus 7 base, giving 14. If the round before that was also a strike, the first
                // throw adds another 7, giving 21.
                Debug.Log("ストライク時の得点計算");
                // Looking two rounds back is skipped when the previous round was the starting
                // round, because no entry exists for the round before it.
                if (gameParameter.GameStartRound != gameParameter.GameRound - 1)
                {
                    //2つ前のラウンドもストライクの場合
                    if (gameParameter.bowlingParams[gameParameter.GameRound - 2] == GameParameter.BowlingParam.Strike)
                    {
                        //投球回数が0の場合
                        if (gameParameter.throwCount == 0)
                        {
                            gameParameter.AddScore(pins);
                        }
                    }
                }
                
                //スコア計算
                gameParameter.AddScore(pins);
            }

            //スペアの場合
            if (gameParameter.bowlingParams[gameParameter.GameRound - 1] == GameParameter.BowlingParam.Spare)
            {
                Debug.Log("スペア時の得点計算");
                //投球回数が0の場合
                if (gameParameter.throwCount == 0)
                {
                    // A spare earns its bonus only on the first throw of the following round.
                    gameParameter.AddScore(pins);
                }
            }

        }
		//スコア計算
        gameParameter.AddScore(pins);
    }

    /** @brief ターンを初期化 */
    private void InitializeTurn()
    {
        gameParameter.throwCount    = 0;
    }

    /** @brief ラウンドを初期化 */
    private void InitializeRound()
    {
        gameParameter.GameRound = 0;
    }

    /** @brief ターンを次に進める */
    public void NextTurn()
    {
        //得点計算を行うメソッド実行
        CalculateUserScore(spawner.GetCollapsedPins());


        // Incremented only after scoring, so CalculateUserScore sees the count from before this
        // throw.
        gameParameter.throwCount    += 1;

        //既定数投げた場合とストライクの場合は次のフレームに進める
        if (gameParameter.throwCount >= gameParameter.RoundThrowNumber ||
            gameParameter.bowlingParams[gameParameter.GameRound] == GameParameter.BowlingParam.Strike)
        {
            // A strike on the first throw ends the round at once; otherwise the round ends after
            // RoundThrowNumber throws.
            NextRound();
        }
        else
        {
            spawner.RelocatePin();
        }
        // Missions are checked after scoring and pin handling, and before the ball is reset.
        missionObserver.ExecCheckMission();
        RepopBall();

    }

    /** @brief ラウンドを次に進める */
    private void NextRound()
    {
        InitializeTurn();
        // Reaching MaxGameRound only logs a message; the counter keeps advancing on later rounds.
        gameParameter.GameRound += 1;

        //ゲーム終了処理
        if (gameParameter.GameRound >= gameParameter.MaxGameRound)
        {
            Debug.Log("ゲーム終了");
        }

        spawner.RespawnPin();

        // Stops the special move if the ball carries one, so it lasts at most until the round
        // ends.
        if (ballObj.GetComponentInChildren<DeathBlowPlayer>())
        {
            ballObj.GetComponentInChildren<DeathBlowPlayer>().Stop();
        }
    }

    /** @brief : ボールを初期位置へ */
    private void RepopBall()
    {
        ballObj.transform.position  = BallRepopPos;
        ballObj.transform.rotation  = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        Rigidbody   ballRigidbody   = ballObj.GetComponent<Rigidbody>();
        ballRigidbody.angularVelocity   = new Vector3(0.0f, 0.0f, 0.0f);
        ballRigidbody.velocity          = Vector3.zero;
        // Clears the flag that BallController's Update set once the ball got up to speed, allowing
        // the next throw.
        ballObj.GetComponent<BallController>().CanThrowOn();
    }
}
