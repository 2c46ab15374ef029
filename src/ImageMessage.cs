/*
 * Shows image-and-text messages one at a time. Push displays a message at once if none is showing
 * and queues it otherwise. Show copies the message's timings into the Setting updater and lays out
 * the sprite, text and offsets. FixedUpdate then sets alpha from the updater's ratio until it
 * finishes. When a message hides, the next queued one starts in the same FixedUpdate call. A click
 * can request an early fade-out once half the cycle has passed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Per-message settings. Sprite and text are fixed at construction, while timings and offsets are
/// set afterwards.
/// </summary>
public class ImageMessageParam {
  public ImageMessageParam( Sprite sprite, string text ) {
    Sprite = sprite;
    Text = text;
  }

  public Sprite Sprite { get; private set; }
  public string Text { get; private set; }
  public float UpSec { get; set; }
  public float OnSec { get; set; }
  public float DownSec { get; set; }
  public float OffsetImage { get; set; }
  public float OffsetText { get; set; }
}


public class ImageMessage: MonoBehaviour {

  public Updater Setting;

  public Sprite Sprite;
  public string Text;
  public float AlphaStart;
  public float AlphaOn;
  public float AlphaEnd;
  public bool AutoStart;

  public float OffsetImage;
  public float OffsetText;

  Image m_image;
  Text m_text;
  Button m_button;

  ImageMessageParam m_current;
  List<ImageMessageParam> m_queue;

  float m_showSec;


  void Awake () {
    m_image = GetComponentInChildren<Image>();
    m_text = GetComponentInChildren<Text>();
    m_button = GetComponentInChildren<Button>();
    m_button.onClick.AddListener( OnClick );

    m_current = null;
    m_queue = new List<ImageMessageParam>();
  }

  void Start() {
    if( AutoStart ) {
      ImageMessageParam param = new ImageMessageParam( Sprite, Text );
      param.UpSec   = Setting.UpSec;
      param.OnSec   = Setting.OnSec;
      param.DownSec = Setting.DownSec;
      param.OffsetImage = OffsetImage;
      param.OffsetText = OffsetText;
      Push( param );
    }
  }

  public void Push( ImageMessageParam param ) {
    if( m_current == null ) {
      Show( param );
    }
    else {
      // Waiting messages are shown in the order they were pushed.
      m_queue.Add( param );
    }
  }

  void Show( ImageMessageParam param ) {
    // 表示
    this.SetVisible( true );
    enabled = true;

    // 設定情報を読み込みしベースリセット
    Setting.UpSec = param.UpSec;
    Setting.OnSec = param.OnSec;
    Setting.DownSec = param.DownSec;
    Setting.Initialize();

    // 値を格納
    m_current = param;

    // 画像反映
    m_image.sprite = param.Sprite;
    m_image.SetNativeSize();

    // テキスト反映
    m_text.text = param.Text;

    // 表示開始時間を取る
    m_showSec = Time.realtimeSinceStartup;

    // オフセット値セット
    OffsetImage = param.OffsetImage;
    OffsetText = param.OffsetText;
    SetOffset();

    // 透明度をセット
    SetAlpha( AlphaStart );
  }

  void SetOffset() {
    SetOffset( m_image.transform, OffsetImage );
    SetOffset( m_text.transform, OffsetText );
  }

  void SetOffset( Transform tr, float offset ) {
    RectTransform rt = tr as RectTransform;
    Vector2 pos = rt.anchoredPosition;
    // Only the anchored y changes, so x keeps its layout position.
    pos.y = offset;
    rt.anchoredPosition = pos;
  }

  public void Hide() {
    // 非表示
    this.SetVisible( false );
    enabled = false;

    // 現在値をnull
    m_current = null;
  }

  void FixedUpdate () {
    // 現時点で現在位置がある場合に更新
    if( m_current != null ) {
      // 処理時間分加算、計算
      Setting.Update( Time.fixedDeltaTime );

      // 比率
      float ratio = Setting.GetRatio();

      // The ratio becomes alpha directly, so AlphaStart lasts only until the first FixedUpdate
      // after Show.
      SetAlpha( ratio );

      // 終了していたら非表示
      if( Setting.IsFinished() ) {
        Hide();
      }
    }

    // 現時点でオーバーヘッド→キューイングがある場合、取り出し
    if( m_current == null && 0 < m_queue.Count ) {
      // Runs right after Hide in the same call, so a finished message hands over to the next one
      // with no idle step.
      ImageMessageParam param = m_queue[ 0 ];
      m_queue.RemoveAt( 0 );

      Show( param );
    }
  }

  void SetAlpha( float alpha ) {
    // 画像表示透明度セット　
    Color imageColor = m_image.color;
    imageColor.a = alpha;
    m_image.color = imageColor;

    // テキスト表示透明度セット
    Color textColor = m_text.color;
    textColor.a = alpha;
    m_text.color = textColor;
  }

  void OnClick() {
    // Measured in unscaled real time, while Setting advances by fixedDeltaTime. With a 4 second
    // cycle, clicks before 2 seconds are ignored.
    float elapsed = Time.realtimeSinceStartup - m_showSec;

    // Cycle/2を経過していたら
    if( Setting.GetCycle() * 0.5f <= elapsed ) {
      Setting.FadeOut();
    }
  }
}
