/*
 * Drives the in-stage scoreboard: level, turn, score, gold, a top-scores list, and the retry and
 * exit buttons. Initialize fills every value without the scale pulse, then subscribes to
 * StageProps change events, which redraw a value with the pulse. FixedUpdate counts down
 * ScoreUpdateInterval seconds. At zero it reports the last shown score and reloads the top scores,
 * which InitTopScores redraws when they arrive.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class ScorePanel : MonoBehaviour
{
    // Inspector
    public float ScoreUpdateInterval = 30f;

    private MainDialog m_mainDialog;

    private Stage m_stage;

    private GameObject m_level;

    private GameObject m_turn;

    private GameObject m_score;

    private GameObject m_gold;

    private Text m_topScore;

    /// <summary>
    /// Countdown to the next report, decreased by fixedDeltaTime each physics step.
    /// </summary>
    private float m_remainScoreUpdate;

    /// <summary>
    /// Last score shown, kept by SetScore and sent on each periodic report.
    /// </summary>
    private int m_scoreValue;

    // ------------------------------------------------------
    // # Life Cycle #
    // ------------------------------------------------------
    // Use this for initialization
    private void Awake()
    {
        m_mainDialog = UIUtil.FindDialog<MainDialog>();

        m_stage = FindObjectOfType<Stage>();

        m_level = GameObjectUtil.FindObjectInChildren(this, "Level");
        m_turn = GameObjectUtil.FindObjectInChildren(this, "Turn");
        m_score = GameObjectUtil.FindObjectInChildren(this, "Score");
        m_gold = GameObjectUtil.FindObjectInChildren(this, "Gold");
        m_topScore = GameObjectUtil.FindComponentInChildren<Text>(this, "TopScores");

        m_remainScoreUpdate = ScoreUpdateInterval;
        m_scoreValue = 0;
    }

    // 점수판 초기화
    public void Initialize(StageProps stageProps)
    {
        // 초기화
        m_scoreValue = stageProps.Score;
        // Passing false fills the initial values without starting the Scaler pulse.
        SetLevel(stageProps.Level, false);
        SetTurn(stageProps.Turn, false);
        SetScore(stageProps.Score, false);
        SetGold(stageProps.Gold, false);
        InitTopScores();

        // 이벤트 구독
        stageProps.OnLevelChanged += OnLevelChanged;
        // Handlers are added on every call, so Initialize should run once per StageProps, or each
        // change will be drawn more than once.
        stageProps.OnTurnChanged += OnTurnChanged;
        stageProps.OnScoreChanged += OnScoreChanged;
        stageProps.OnGoldChanged += OnGoldChanged;
    }

    // 점수판 값 표시1
    public void SetLevel(int value, bool scale = true)
    {
        Text output = m_level.GetComponentInChildren<Text>();

        var lastLevel = GVar.Data.Stages.GetLastLevel();

        // Levels at or past the last stage level show the challenge-mode text. With a last level
        // of 10, level 9 uses the stage format, while 10 and 12 show challenge mode.
        if (lastLevel <= value)
        {
            output.text = GVar.Data.Texts.Find("challenge_mode");
        }
        else
        {
            output.text = string.Format(GVar.Data.Texts.Find("stage_format"), value);
        }

        if (scale)
        {
            // The pulse runs on a Scaler that sits on the same object as the Text.
            output.GetComponent<Scaler>().StartUpdate();
        }
    }

    // 점수판 값 표시2
    public void SetTurn(int value, bool scale = true)
    {
        Text output = m_turn.GetComponentInChildren<Text>();
        output.text = string.Format(GVar.Data.Texts.Find("turn_format"), value);

        if (scale)
        {
            output.GetComponent<Scaler>().StartUpdate();
        }
    }

    // 점수판 값 표시3
    public void SetScore(int value, bool scale = true)
    {
        Text output = m_score.GetComponentInChildren<Text>();
        output.text = string.Format(GVar.Data.Texts.Find("score_format"), value);

        if (scale)
        {
            output.GetComponent<Scaler>().StartUpdate();
        }

        // Stored so the next periodic report sends this value.
        m_scoreValue = value;
    }

    // 점수판 값 표시4
    public void SetGold(int value, bool scale = true)
    {
        Text output = m_gold.GetComponentInChildren<Text>();
        output.text = string.Format(GVar.Data.Texts.Find("gold_format"), value);

        if (scale)
        {
            output.GetComponent<Scaler>().StartUpdate();
        }
    }

    private void InitTopScores()
    {
        m_topScore.text = string.Empty;

        int rank = 1;
        // Builds one line per score, with newlines only between lines. A known user ID gives "#1.
        // name : 500", otherwise the line is "#2. 300".
        foreach (IScore score in GVar.GS.Scores)
        {
            if (m_topScore.text.Length != 0)
            {
                m_topScore.text += "\n";
            }

            try
            {
                string userName = string.Empty;
                if (GVar.GS.Users.TryGetValue(score.userID, out userName))
                {
                    m_topScore.text += string.Format("#{0}. {1} : {2}", rank++, userName, score.value);
                }
                else
                {
                    m_topScore.text += string.Format("#{0}. {1}", rank++, score.value);
                }
            }
            catch (System.Exception e)
            {
                // A failing entry is logged and the loop moves on; its separating newline has
                // already been added.
                Debug.Log(e.ToString());
            }
        }
    }

    private void OnLevelChanged(int level)
    {
        SetLevel(level, true);
    }

    private void OnTurnChanged(int turn)
    {
        SetTurn(turn, true);
    }

    private void OnScoreChanged(int score)
    {
        SetScore(score, true);
    }

    private void OnGoldChanged(int gold)
    {
        SetGold(gold, true);
    }

    // 재도전
    public void OnRetryClick()
    {
        GVar.Sound.PlayClick();

        m_mainDialog.SetRetry(m_stage);
        m_mainDialog.Show();
    }

    // 종료
    public void OnExitClick()
    {
        GVar.Sound.PlayClick();

        // 종료 조건을 만족하면 메인 메뉴 씬 이동
        m_mainDialog.SetExitGame(m_stage);
        m_mainDialog.Show();
    }

    public void ChangeBackground(Sprite sprite)
    {
        Image uiImage = gameObject.GetComponent<Image>();
        uiImage.sprite = sprite;
    }

    private void FixedUpdate()
    {
        UpdateScore();
    }

    private void UpdateScore()
    {
        // score update
        m_remainScoreUpdate -= Time.fixedDeltaTime;
        // With an interval of 30 and a fixedDeltaTime of 0.02, this returns for 1500 steps before
        // reporting.
        if (0f < m_remainScoreUpdate)
        {
            return;
        }

        GVar.GS.ReportScore(m_scoreValue);

        // InitTopScores is passed as the callback, so the list is redrawn once the scores finish
        // loading.
        GVar.GS.LoadScores(eScoreType.Score_Total, 3, null, InitTopScores, true);

        // The full interval is restored; any overshoot below zero is not carried over.
        m_remainScoreUpdate = ScoreUpdateInterval;
    }
}
