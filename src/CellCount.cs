/*
 * Holds a row and column count pair, with helpers for its larger component and its absolute area.
 * It converts to a Vector2 as (col, row), so columns map to x and rows to y.
 */
using UnityEngine;

public class CellCount {
  public static readonly CellCount zero = new CellCount( 0, 0 );

  public CellCount( int v ): this( v, v ) {}
  public CellCount( int row, int col ) {
    this.row = row;
    this.col = col;
  }

  public int row;
  public int col;

  public int MaxElement {
    get { return Mathf.Max( row, col ); }
  }

  public int MaxAbsElement {
    get { return Mathf.Max( Mathf.Abs( row ), Mathf.Abs( col ) ); }
  }

  public int Size() {
    return Mathf.Abs( row * col );
  }

  /// <summary>Vector2への型変換</summary>
  public static implicit operator Vector2 ( CellCount v ) {
    return new Vector2( v.col, v.row );
  }
}
