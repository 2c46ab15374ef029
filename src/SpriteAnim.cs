/*
 * Steps through sprites loaded from a Resources path, handing each one to a callback. TotalSec is
 * spread evenly across the frames. Each time the cycle returns to frame 0, it can pause for a
 * random interval. The pause is a coroutine that disables the component and then resumes without
 * resetting the timer.
 */
using UnityEngine;
using System.Collections;

[ RequireComponent( typeof( SpriteRenderer ) ) ]
public class SpriteAnim : MonoBehaviour {

  public float TotalSec = 1.0f;
  public float IntervalMin;
  public float IntervalMax;

  Sprite[] m_sprites = null;
  float m_unitSec = 1.0f;
  float m_elapsedSec = 0.0f;
  int m_index = 0;

  SpriteChangedDelegate m_onChanged;

  public void Initialize( string path, SpriteChangedDelegate onChanged ) {
    StopAllCoroutines();

    // リソースから指定パスのスプライト配列をロード
    m_sprites = Resources.LoadAll<Sprite>( path );
    m_unitSec = TotalSec / m_sprites.Length;

    m_onChanged = onChanged;

    // スプライトがあり、アニメーションさせるための情報も有る場合だけ再生
    if ( 1 < m_sprites.Length && onChanged != null ) {
      Play( true );
    }
    // そうでない場合は止める
    else {
      Stop( false );
    }
  }

  public void Play( bool fromFirst ) {
    enabled = true;

    if( fromFirst )
    {
      m_elapsedSec = 0.0f;
      // Setting -1 makes the next step count as a change to frame 0, so a random pause can also
      // follow a restart.
      m_index = -1;
    }
  }

  public void Stop( bool resetSprite ) {
    enabled = false;

    // 描画を最初に戻す
    if( resetSprite && 0 < m_sprites.Length && m_onChanged != null ) {
      m_onChanged( m_sprites[ 0 ] );
    }
  }

  public void Freeze() {
    Stop( false );
    // Also cancels a pending pause, so its Play cannot re-enable the component.
    StopAllCoroutines();
  }

  void FixedUpdate() {
    if ( m_onChanged == null || m_sprites.Length <= 0 ) {
      return;
    }

    int lastIndex = m_index;

    // 処理時間分加算
    m_elapsedSec += Time.fixedDeltaTime;
    // Wraps into one cycle before indexing. With TotalSec 1 and four sprites, each frame lasts
    // 0.25 seconds, so elapsed 0.6 gives frame 2.
    m_elapsedSec %= TotalSec;

    // 何番目になっているか計算
    m_index = Mathf.FloorToInt( m_elapsedSec / m_unitSec );

    // スプライトを差し替え
    m_onChanged( m_sprites[ m_index ] );

    // 換わった直後なら
    if( 0 != lastIndex && 0 == m_index ) {
      float waitSec = Random.Range( IntervalMin, IntervalMax );
      if( 0.0f < waitSec ) {
        StartCoroutine( CoroutineInterval( waitSec ) );
      }
    }
  }

  IEnumerator CoroutineInterval( float waitSec )
  {
    // Disabling stops FixedUpdate while this coroutine keeps running, since coroutines continue on
    // a disabled component.
    Stop( false );

    yield return new WaitForSeconds( waitSec );

    Play( false );
  }

}
