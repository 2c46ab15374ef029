/*
 * Fades every Renderer and Graphic on this GameObject in and out in a repeating cycle. Awake
 * records each one's starting color and sets it to clear. Update advances a looping timer and
 * scales each recorded color's alpha by the current ratio. Reset writes the recorded colors back.
 * The cycle is the three inspector durations laid end to end.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// 色を点滅する

class Blinker: MonoBehaviour {

  public float InSec  = 0.3f;
  public float OnSec  = 0.3f;
  public float OutSec = 0.3f;

  /// <summary>
  /// Original color per component, captured in Awake. Alpha is always derived from these, not from
  /// the current color, so repeated fading does not compound.
  /// </summary>
  Dictionary<Renderer,Color> m_renderers = null;
  Dictionary<Graphic,Color> m_graphics = null;

  float m_elapsedSec = 0.0f;

  /// <summary>
  /// Cumulative phase end times: with the default 0.3 seconds for each phase these are 0.3, 0.6 and
  /// 0.9.
  /// </summary>
  float m_inPoint = 0.0f;
  float m_onPoint = 0.0f;
  float m_outPoint = 0.0f;


  void Awake () {
    m_renderers = new Dictionary<Renderer,Color>();
    foreach( Renderer rend in gameObject.GetComponents<Renderer>() ) {
      m_renderers.Add( rend, rend.material.color );
      ApplyColor( rend, Color.clear );
    }
    m_graphics = new Dictionary<Graphic,Color>();
    foreach( Graphic graphic in gameObject.GetComponents<Graphic>() ) {
      m_graphics.Add( graphic, graphic.color );
      ApplyColor( graphic, Color.clear );
    }

    m_elapsedSec = 0.0f;

    m_inPoint = InSec;
    m_onPoint = m_inPoint + OnSec;
    m_outPoint = m_onPoint + OutSec;

    // A total cycle of zero or less would leave the modulo in Update with nothing to wrap by, so
    // the component turns itself off.
    if( m_outPoint <= 0.0f ) {
      enabled = false;
    }
  }

  public void Reset() {
    foreach( KeyValuePair<Renderer,Color> pair in m_renderers ) {
      ApplyColor( pair.Key, pair.Value );
    }
    foreach( KeyValuePair<Graphic,Color> pair in m_graphics ) {
      ApplyColor( pair.Key, pair.Value );
    }
  }

  void Update () {
    // 時間経過
    m_elapsedSec += Time.deltaTime;
    // Wraps the timer into one cycle. For example, 0.85 plus 0.1 in a 0.9 second cycle becomes
    // 0.05, which restarts the fade-in.
    m_elapsedSec %= m_outPoint;

    // コール毎処理
    float scale = GetRatio();

    foreach( KeyValuePair<Renderer,Color> pair in m_renderers ) {
      Color color = GetColor( pair.Value, scale );

      ApplyColor( pair.Key, color );
    }
    foreach( KeyValuePair<Graphic,Color> pair in m_graphics ) {
      Color color = GetColor( pair.Value, scale );

      ApplyColor( pair.Key, color );
    }
  }

  /// <summary>
  /// Alpha scale rises from 0 to 1 over the in phase, stays at 1 through the on phase and falls
  /// from 1 to 0 over the out phase. With the defaults, elapsed 0.75 gives 1 - (0.75 - 0.6) / 0.3 =
  /// 0.5.
  /// </summary>
  float GetRatio() {
    float ret = 1.0f;
    if( 0.0f < m_inPoint && m_elapsedSec <= m_inPoint ) {
      ret = m_elapsedSec / InSec;
    }
    else if( 0.0f < m_onPoint && m_elapsedSec <= m_onPoint ) {
      ret = 1.0f;
    }
    else if( 0.0f < m_outPoint ) {
      ret = 1.0f - ( m_elapsedSec - m_onPoint ) / OutSec;
    }
    return ret;
  }

  Color GetColor( Color to, float t ) {
    // Keeps the target's RGB and lerps only alpha, from 0 up to the target's own alpha.
    Color begin = new Color( to.r, to.g, to.b, 0.0f );
    return Color.Lerp( begin, to, t );
  }

  void ApplyColor( Renderer r, Color color ) {
    r.material.color = color;
  }

  void ApplyColor( Graphic g, Color color ) {
    g.color = color;
  }
}
