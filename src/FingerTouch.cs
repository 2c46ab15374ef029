/*
 * Wraps a touch point as an id, a phase and a screen position. Get gathers the frame's touches
 * into a list and returns an empty list if any touch is over a UI element. A shared INVALID
 * instance stands for no touch. The bool conversion and operator true let a FingerTouch be tested
 * in an if, which FindFrom relies on to choose its fallback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// タッチ情報
/// </summary>
class FingerTouch {

  const int INVALID_FINGER = int.MaxValue;
  const int MOUSE_FINGER = -1;

  /// <summary>
  /// Sentinel recognised by reference in the bool conversion and by its id in IsValid.
  /// </summary>
  public static FingerTouch INVALID = new FingerTouch( INVALID_FINGER, TouchPhase.Ended, Vector2.zero );

  /// <summary>
  /// タッチ情報のリストを取得
  /// </summary>
  /// <returns>タッチ情報リスト</returns>
  public static List<FingerTouch> Get() {
    List<FingerTouch> ret = new List<FingerTouch>();

    // マルチタッチは表現できない

    // タッチ
    for( int i = 0; i < Input.touchCount; ++i ) {
      Touch touch = Input.GetTouch( i );

      // 一つでもUIに触れていたら無効化
      if (EventSystem.current.IsPointerOverGameObject (touch.fingerId)) {
        // Clearing also drops touches added earlier in the loop. One UI hit therefore discards the
        // whole frame's touch input, not just that finger.
        ret.Clear ();
        break;
      }

      FingerTouch fingerTouch = new FingerTouch( touch );

      ret.Add( fingerTouch );
    }

    return ret;
  }

  /// <summary>
  /// Mouse version of Get, using id -1 and the left button. The press check comes first because
  /// GetMouseButton is also true on the press frame, so a press reports Began rather than Moved.
  /// </summary>
  static List<FingerTouch> FromMouse() {
    List<FingerTouch> ret = new List<FingerTouch>();
    
    // UGUIのタッチを無効化する
    if( EventSystem.current.IsPointerOverGameObject( ) ) { return ret; }

    // マウスを開始
    if( Input.GetMouseButtonDown( 0 ) ) {
      FingerTouch touch = new FingerTouch( MOUSE_FINGER, TouchPhase.Began, Input.mousePosition );
      ret.Add( touch );
    }
    // 固定位置なのでマウスを移動中には取得できない
    else if( Input.GetMouseButton( 0 ) ) {
      FingerTouch touch = new FingerTouch( MOUSE_FINGER, TouchPhase.Moved, Input.mousePosition );
      ret.Add( touch );
    }
    // マウスを終了
    else if( Input.GetMouseButtonUp( 0 ) ) {
      FingerTouch touch = new FingerTouch( MOUSE_FINGER, TouchPhase.Ended, Input.mousePosition );
      ret.Add( touch );
    }

    return ret;
  }

  public FingerTouch( int id, TouchPhase phase, Vector2 screenPos ) {
    Id = id;
    Phase = phase;
    ScreenPos = screenPos;
  }

  public FingerTouch( Touch touch ): this( touch.fingerId, touch.phase, touch.position ) {
  }

  public int Id { get; private set; }
  public TouchPhase Phase { get; private set; }
  public Vector2 ScreenPos { get; private set; }

  public bool IsValid() { return Id != INVALID_FINGER; }

  public bool IsBegin()  { return Phase == TouchPhase.Began; }
  public bool IsTouching()  { return Phase == TouchPhase.Moved || Phase == TouchPhase.Stationary; }
  public bool IsEnd() { return Phase == TouchPhase.Ended || Phase == TouchPhase.Canceled; }

  /// <summary>
  /// スクリーン位置からワールドに変換したデータを取得
  /// </summary>
  /// <param name="camera">ワールドの基底となるカメラ</param>
  /// <returns>ワールドデータ</returns>
  public Vector3 GetWorldPos( Camera camera ) {
    // ScreenPos widens to a Vector3 with z 0, which ScreenToWorldPoint reads as the distance from
    // the camera.
    return camera.ScreenToWorldPoint( ScreenPos );
  }

  /// <summary>
  /// リストからIDを探す
  /// </summary>
  /// <param name="haystack">検索対象のエリア</param>
  /// <param name="id">テータにしたいID</param>
  /// <param name="fallback">代替テータ</param>
  /// <returns></returns>
  public static FingerTouch FindFrom( List<FingerTouch> haystack, int id, FingerTouch fallback = null ) {
    FingerTouch ret = haystack.Find( delegate (FingerTouch x) {
      return x.Id == id;
    } );

    // This goes through operator true, so a match that is the INVALID instance also counts as not
    // found and the fallback is returned.
    if( ret ) { return ret; }

    return fallback;
  }

  // INVALIDのチェック
  public static explicit operator bool ( FingerTouch touch ) {
    // FingerTouch does not overload ==, so both checks compare references. A separately built
    // touch carrying the invalid id still converts to true.
    if( touch == null ) { return false; }
    return touch != FingerTouch.INVALID;
  }

  /// Ifなどで TrueかFalseを問われた際に実行
  public static bool operator true( FingerTouch touch ) {
    return (bool)touch;
  }

  /// Ifなどで TrueかFalseを問われた際に実行
  public static bool operator false( FingerTouch touch ) {
    return ( (bool)touch == true );
  }
}
