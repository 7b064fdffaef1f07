/*
 * Holds shared game state and tuning values that other components read and write directly: round
 * counters, per-round bowling results, throw power, height scale, score and special-move credit.
 * Start resets the throw count and score and records the starting round. In Update, holding the up
 * or down arrow changes the height scale by 0.01 per frame, kept within 0 to 1. Holding the right
 * or left arrow changes the power by 1 per frame, with no bound.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameParameter :MonoBehaviour 
{
	
    public enum BowlingParam{
        Default,    //デフォルト
        Spare,      //スペア
        Strike,     //ストライク
    }

    /// <summary>
    /// Set equal to GameRound at start. GameRuler compares against it to detect the first round,
    /// which has no earlier round to collect bonuses from.
    /// </summary>
    public int GameStartRound;        //ゲーム開始時のラウンド
	public int GameRound    = 10;		//ゲームラウンド数
	/// <summary>
	/// Counts throws already made in the current round. GameRuler reads it before incrementing, so
	/// 0 means the throw being scored is the first.
	/// </summary>
	public int throwCount   = 0;        //ラウンド投球数 
    public int RoundThrowNumber = 2;       //ラウンド当たりの投球回数
    public int MaxGameRound = 10;       //最大ゲームラウンド
    /// <summary>
    /// Keyed by round number. GameRuler writes the current round's result on every throw and reads
    /// the entries one and two rounds back.
    /// </summary>
    public Dictionary<int, BowlingParam> bowlingParams      =
        new Dictionary<int, BowlingParam>();    //ボウリングのパラメータ保存場所
    public float PlayerPower    = 150.0f;      //ボールを投げる力
    public Vector3  UserHelperPower = new Vector3(0, 0, 0);     //ユーザーの力（投球補助）
    public int UserScore        = 0;          //ユーザーのスコア
    public int DeathBlowCredit  = 1;          //必殺技クレジット
    public float HeightScrollPercentage = 0.4f;   //ユーザーが投げる高さ

    // Use this for initialization
    void Start () {
        InitializeGameParameter();
        InitializeUserSettings();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            AddScrollPercentage();
            Debug.Log(HeightScrollPercentage);
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            SubScrollPercentage();
            Debug.Log(HeightScrollPercentage);
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            AddPlayerPower();
            Debug.Log(PlayerPower);
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            SubPlayerPower();
            Debug.Log(PlayerPower);
        }
    }

    /** @brief ゲームパラメーターの初期化 */
    public void InitializeGameParameter()
    {
        //投げた回数の初期化
        throwCount  = 0;
        //スコアの初期化
        UserScore   = 0;
        //実行ラウンドの確認
        GameStartRound  = GameRound;
    }

    /** @brief ユーザセッティング */
    public void InitializeUserSettings()
    {
        
    }


    /** @brief   高さ割合の設定
	 ** @param   addValue   割合に加算する値
	 */
    public void SetHeightScrollPercentage(float addValue)
    {
        // The value is clamped to 0..1 after adding. Example: 0.95 + 0.1 = 1.05 becomes 1.0. A
        // negative addValue lowers it, stopping at 0.
        HeightScrollPercentage  += addValue;
        if (HeightScrollPercentage > 1.0f)
        {
            HeightScrollPercentage  = 1.0f;
        }

        if (HeightScrollPercentage < 0.0f)
        {
            HeightScrollPercentage  = 0.0f;
        }
    }

    /** @brief スコア加算メソッド */
    public void AddScore(int value)
    {
        UserScore += value;
    }

    /** @brief プレイヤーパワーの増加 */
    public void AddPlayerPower()
    {
        // No limit is applied here, so holding the key raises power by 1 every frame.
        PlayerPower++;
    }

    /** @brief プレイヤーパワーの減少 */
    public void SubPlayerPower()
    {
        PlayerPower--;
    }

    /** @brief スクロール割合の増大 */
    public void AddScrollPercentage()
    {
         SetHeightScrollPercentage(0.01f);
    }

    /** @brief スクロール割合の減少 */
    public void SubScrollPercentage()
    {
        SetHeightScrollPercentage(-0.01f);
    }
}
