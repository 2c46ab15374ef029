/*
 * Animates a floating popup. StartFloating shows the object, draws random horizontal and vertical
 * offsets and initializes the Timing updater. Each FixedUpdate then steps Timing and blends
 * position, scale and tint between a start pose, a peak pose and an end pose. When Timing reports
 * finished, the popup hides and disables itself. Tint goes to every Renderer and Graphic found
 * under this object at Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DamageFloater : MonoBehaviour {

  public Updater Timing;
  public bool AutoStart;

  public float ScaleStart = 1.0f;
  public float ScaleOn = 1.3f;
  public float ScaleEnd = 1.0f;
  public Color Color = Color.red;
  public float AlphaStart = 1.0f;
  public float AlphaOn = 1.0f;
  public float AlphaEnd = 0.5f;

  public Vector2 XMinMax = Vector2.zero;
  public Vector2 YOnMinMax = Vector2.zero;
  public Vector2 YEndMinMax = Vector2.zero;

  public Vector2 Offset = Vector2.zero;

  RectTransform m_transform;
  Vector3 m_basePosition;
  Vector3 m_baseScale;
  /// <summary>
  /// Half of the drawn X spread. The peak sits at base plus this value and the end at base plus
  /// twice this value, so the full draw is the total sideways drift.
  /// </summary>
  float m_halfOffsetX;
  float m_offsetOnY;
  float m_offsetEndY;

  List<Renderer> m_renderers;
  List<Graphic> m_graphics;

  Text m_text;



  void Awake() {
    m_transform = transform as RectTransform;
    m_basePosition = m_transform.position;
    m_baseScale = m_transform.localScale;

    m_halfOffsetX = 0.0f;
    m_offsetOnY = 0.0f;
    m_offsetEndY = 0.0f;

    m_renderers = new List<Renderer>();
    foreach( Renderer renderer in gameObject.GetComponentsInChildren<Renderer>() ) {
      m_renderers.Add( renderer );
    }
    m_graphics = new List<Graphic>();
    foreach( Graphic graphic in gameObject.GetComponentsInChildren<Graphic>() ) {
      m_graphics.Add( graphic );
    }
    m_text = gameObject.FindComponentInChildren<Text>( "Text" );

    // With AutoStart the float begins from wherever the object sits at Awake.
    if( AutoStart ) {
      StartFloating( m_basePosition );
    }
  }

  public void SetText( string text ) {
    m_text.text = text;
  }

  public void StartFloating( Vector3 startLocation ) {
    enabled = true;
    gameObject.SetVisible( true );

    m_basePosition = startLocation;
    // With an XMinMax of (-40, 40), a draw of 30 puts the peak 15 to the right and the end 30 to
    // the right.
    m_halfOffsetX = Random.Range( XMinMax.x, XMinMax.y ) * 0.5f;
    m_offsetOnY = Random.Range( YOnMinMax.x, YOnMinMax.y );
    m_offsetEndY = Random.Range( YEndMinMax.x, YEndMinMax.y );

    Timing.Initialize();

    SetPosition( startLocation );
    SetScale( ScaleStart );
    SetColor( GetColor( AlphaStart ) );
  }

  Color GetColor( float alpha ) {
    Color ret = Color;
    ret.a = alpha;
    return ret;
  }

  public void StopFloating() {
    enabled = false;
    gameObject.SetVisible( false );
  }



  void FixedUpdate () {
    Timing.Update( Time.fixedDeltaTime );

    float t = Timing.GetRatio();

    Vector3 position = m_basePosition;

    float scale = ScaleStart;

    Color color = Color;

    // In the rising part, the pose moves from the base pose at t = 0 to the peak pose at t = 1.
    if( Timing.IsUp() ) {
      Vector3 basePosition = m_basePosition;
      Vector3 onPosition = m_basePosition;
      onPosition.x += m_halfOffsetX;
      onPosition.y += m_offsetOnY;
      position = Vector3.Lerp( basePosition, onPosition, t );

      scale = Mathf.Lerp( ScaleStart, ScaleOn, t );

      float alpha = Mathf.Lerp( AlphaStart, AlphaOn, t );
      color = GetColor( alpha );
    }
    else {
      // Otherwise each lerp runs from the end pose at t = 0 to the peak pose at t = 1. A ratio
      // that falls toward 0 therefore carries position, scale and alpha from the peak to the end.
      Vector3 onPosition = m_basePosition;
      onPosition.x += m_halfOffsetX;
      onPosition.y += m_offsetOnY;
      // The end pose is the peak shifted again by half the X spread and by the end Y offset. With
      // base (0,0), half spread 15, peak Y 40 and end Y -20, the peak is (15,40) and the end is
      // (15+15, 40-20) = (30,20).
      Vector3 endPosition = onPosition;
      endPosition.x += m_halfOffsetX;
      endPosition.y += m_offsetEndY;

      position = Vector3.Lerp( endPosition, onPosition, t );

      scale = Mathf.Lerp( ScaleEnd, ScaleOn, t );

      float alpha = Mathf.Lerp( AlphaEnd, AlphaOn, t );
      color = GetColor( alpha );
    }

    SetPosition( position );
    SetScale( scale );
    SetColor( color );

    if( Timing.IsFinished() ) {
      StopFloating();
    }
  }

  void SetPosition( Vector3 position ) {
    // Keeps the current depth, so only x and y follow the computed path.
    position.z = m_transform.position.z;
    m_transform.position = position;
  }

  void SetScale( float ratio ) {
    Vector3 scale = m_baseScale * ratio;
    // Scales x and y by the ratio while z stays at its Awake value.
    scale.z = m_baseScale.z;
    m_transform.localScale = scale;
  }

  void SetColor( Color color ) {
    foreach( Renderer r in m_renderers ) {
      r.material.color = color;
    }
    foreach( Graphic g in m_graphics ) {
      g.color = color;
    }
  }

}
