/*
 * Integer kept between a min and a max bound. Set, Add and Remove clamp their result. The
 * constructors and the Reset methods store values as given, without clamping. An implicit int
 * conversion lets it be read wherever an int is expected.
 */
using UnityEngine;

public class ClampedInt {

  public int value { get; private set; }
  public int min { get; private set; }
  public int max { get; private set; }

  public ClampedInt( ClampedInt other ) {
    value = other.value;
    min = other.min;
    max = other.max;
  }

  /// <summary>
  /// The single-value form makes the range 0 to value, so the value starts at its maximum. For
  /// example, 5 gives value 5 in [0, 5].
  /// </summary>
  public ClampedInt( int value )
    : this( value, 0, value ) {
  }

  public ClampedInt( int value, int min, int max ) {
    this.value = value;
    this.min = min;
    this.max = max;
  }

  public ClampedInt Clone() {
    return new ClampedInt( this );
  }

  public static ClampedInt CreateZero() {
    return new ClampedInt( 0, 0, 0 );
  }

  public static ClampedInt CreateFree( int value ) {
    return new ClampedInt( value, int.MinValue, int.MaxValue );
  }

  public void Add( int value ) {
    Set( this.value + value );
  }

  public void Remove( int value ) {
    Set( this.value - value );
  }

  /// <summary>
  /// Clamps into [min, max]. With a range of 0 to 10, Set(14) stores 10, and Remove(3) from 2
  /// stores 0.
  /// </summary>
  public void Set( int value ) {
    this.value = Mathf.Clamp( value, min, max );
  }

  public void Reset( int value, int min, int max ) {
    this.value = value;
    this.min = min;
    this.max = max;
  }

  public void Reset0N( int value ) {
    this.value = value;
    this.min = 0;
    this.max = value;
  }

  public bool IsInRange( int value ) {
    return ( min <= value && value <= max );
  }

  /// <summary>
  /// Uses exact equality, so it holds only once a clamp or an assignment lands on max.
  /// </summary>
  public bool IsMax() {
    return value == max;
  }

  /// <summary>int型への型変換</summary>
  public static implicit operator int ( ClampedInt v ) {
    return v.value;
  }
}
