/*
 * Identifies a key binding as a KeyCode plus a press type. Value equality lets separately built
 * instances find the same dictionary entry. The hash puts the key code in the high bits and the
 * type, 0 to 2, in the low bits.
 */
using UnityEngine;

public class KeyEvent {

  /// <summary>
  /// イベントタイプ
  /// </summary>
  public enum eTypes {
    KeyUp,
    KeyOn,
    KeyDown,
  }

  public KeyEvent ( KeyCode code, eTypes type ) {
    Code = code;
    Type = type;
  }

  public KeyCode Code { get; private set; }
  public eTypes Type { get; private set; }

  public override bool Equals ( object obj ) {
    if ( obj == null ) {
      return false;
    }

    KeyEvent other = obj as KeyEvent;

    if ( other == null ) {
      return false;
    }

    return ( this.Code == other.Code ) && ( this.Type == other.Type );
  }

  public override int GetHashCode () {
    return (int)Code << 16 | (int)Type;
  }

}
