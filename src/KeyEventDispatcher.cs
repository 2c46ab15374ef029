/*
 * Maps key bindings to multicast handlers and polls Unity input on every Update. Each handler
 * whose key matches its press type in that frame is called. Registering a binding again chains the
 * new handler onto the same delegate. Unregistering drops the entry once its delegate becomes
 * empty. SwapHandlers replaces the whole table and hands back the previous one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KeyEventDispatcher : MonoBehaviour {

  public delegate void Handler( KeyEvent key );

  Dictionary<KeyEvent, Handler> m_handlers = new Dictionary<KeyEvent, Handler>();

  /// <summary>
  /// ハンドラー登録
  /// </summary>
  public void Register( KeyCode code, KeyEvent.eTypes type, Handler handler ) {
    Register( new KeyEvent( code, type ), handler );
  }

  /// <summary>
  /// ハンドラー登録
  /// </summary>
  public void Register( KeyEvent key, Handler handler ) {
    Handler h;
    if ( m_handlers.TryGetValue( key, out h ) ) {
      // Delegates are immutable, so the combined delegate must be stored back. Registering the
      // same handler twice makes it run twice per match.
      h += handler;
      m_handlers[ key ] = h;
    }
    else {
      m_handlers.Add( key, handler );
    }
  }

  /// <summary>
  /// ハンドラー登録解除
  /// </summary>
  public void Unregister( KeyEvent key, Handler handler ) {
    Handler h;
    if ( m_handlers.TryGetValue( key, out h ) ) {
      // Removes the last occurrence of the handler. Removing the only one leaves null, which
      // signals that the key should be dropped.
      h -= handler;
      if ( h == null ) {
        m_handlers.Remove( key );
      }
      else {
        m_handlers[ key ] = h;
      }
    }
  }

  /// <summary>
  /// ハンドラー登録解除 (全種)
  /// </summary>
  public void Unregister( Handler handler ) {
    // Changes are collected first and applied after the loop, because a Dictionary cannot be
    // altered while it is being enumerated.
    List<KeyEvent> invalidList = new List<KeyEvent>();
    Dictionary<KeyEvent, Handler> updatedList = new Dictionary<KeyEvent, Handler>();

    foreach ( KeyValuePair<KeyEvent, Handler> pair in m_handlers ) {
      Handler h = pair.Value;
      h -= handler;

      if ( h == null ) {
        invalidList.Add( pair.Key );
      }
      else {
        updatedList[ pair.Key ] = h;
      }
    }

    foreach ( KeyEvent key in invalidList ) {
      m_handlers.Remove( key );
    }

    foreach ( KeyValuePair<KeyEvent, Handler> pair in updatedList ) {
      m_handlers[ pair.Key ] = pair.Value;
    }
  }

  /// <summary>
  /// ハンドラー全解除
  /// </summary>
  public void Clear () {
    m_handlers.Clear();
  }

  public Dictionary<KeyEvent, Handler> SwapHandlers( KeyEvent key, Handler handler) {
    var swap = new Dictionary<KeyEvent, Handler>();
    swap.Add( key, handler );
    return SwapHandlers( swap );
  }

  /// <summary>
  /// The given dictionary itself becomes the live table, not a copy. The caller gets the old table
  /// back and can restore it with another swap.
  /// </summary>
  public Dictionary<KeyEvent, Handler> SwapHandlers( Dictionary<KeyEvent, Handler> handlers) {
    var ret = m_handlers;
    m_handlers = handlers;
    return ret;
  }

  /// <summary>
  /// Updateでの更新
  /// </summary>
  void Update () {
    Dispatch();
  }

  /// <summary>
  /// リスト分を順番に更新
  /// </summary>
  void Dispatch () {
    foreach ( KeyValuePair<KeyEvent, Handler> pair in m_handlers ) {
      KeyEvent key = pair.Key;
      Handler handler = pair.Value;

      switch ( key.Type ) {
        // KeyDown fires on the press frame, KeyOn on every held frame and KeyUp on the release
        // frame, matching GetKeyDown, GetKey and GetKeyUp.
        case KeyEvent.eTypes.KeyDown:
          DispatchDown( key, handler );
          break;
        case KeyEvent.eTypes.KeyOn:
          DispatchOn( key, handler );
          break;
        case KeyEvent.eTypes.KeyUp:
          DispatchUp( key, handler );
          break;
      } // switch
    } // foreach
  } 

  /// <summary>
  /// イベント振り分けDown
  /// </summary>
  void DispatchDown ( KeyEvent key, Handler handler ) {
    if ( Input.GetKeyDown ( key.Code ) ) {
      handler( key );
    }
  }

  /// <summary>
  /// イベント振り分けOn
  /// </summary>
  void DispatchOn ( KeyEvent key, Handler handler ) {
    if ( Input.GetKey ( key.Code ) ) {
      handler( key );
    }
  }

  /// <summary>
  /// イベント振り分けUp
  /// </summary>
  void DispatchUp ( KeyEvent key, Handler handler ) {
    if ( Input.GetKeyUp ( key.Code ) ) {
      handler( key );
    }
  }

}
