/*
 * Value type for a signed row and column offset or grid position, where up is +1 row and right is
 * +1 column. It supplies direction constants, componentwise arithmetic, quarter-turn rotation,
 * value equality with a matching hash, and a Vector2 conversion.
 */
using UnityEngine;

public struct CellIndex {
  public static readonly CellIndex zero    = new CellIndex( 0,  0 );
  public static readonly CellIndex left    = new CellIndex( 0, -1 );
  public static readonly CellIndex right   = new CellIndex( 0, +1 );
  public static readonly CellIndex up      = new CellIndex( +1, 0 );
  public static readonly CellIndex down    = new CellIndex( -1, 0 );
  /// <summary>
  /// Sentinel with int.MaxValue in both components, recognised with == like any other index.
  /// </summary>
  public static readonly CellIndex invalid = new CellIndex( int.MaxValue );

  public CellIndex( int v ): this( v, v ) {}
  public CellIndex( int row, int col ) {
    this.row = row;
    this.col = col;
  }

  public CellIndex( CellCount c ): this( c.row, c.col ) {}

  public int row;
  public int col;

  // 符号を逆にする
  public CellIndex Invert() {
    return new CellIndex( -row, -col );
  }

  // 単位方向に変換
  public CellIndex UnitDirection() {
    int rowSign = MathUtil.Sign( row );
    int colSign = MathUtil.Sign( col );

    if ( Mathf.Abs( col ) < Mathf.Abs( row ) ) {
      return new CellIndex( rowSign, 0 );
    }
    else if ( col != 0 ) {
      return new CellIndex( 0, colSign );
    }
    else {
      return zero;
    }
  }

  /// <summary>
  /// Traced on the unit directions: up gives right, right gives down, down gives left, and left
  /// gives up.
  /// </summary>
  public CellIndex GetCW90() {
    if ( row != 0 ) {
      return new CellIndex( col, row );
    }
    else {
      return new CellIndex( -col, row );
    }
  }

  /// <summary>
  /// Negating the clockwise turn gives the opposite quarter turn. For example, up becomes right and
  /// then left.
  /// </summary>
  public CellIndex GetCCW90() {
    return -GetCW90();
  }

  /// <summary>ゼロ座標被っているか</summary>
  public bool IsZero() {
    return row == 0 && col == 0;
  }

  /// <summary>単位として大きさしているか</summary>
  public bool IsUnit() {
    // True only for the four axis-aligned unit steps. A diagonal such as (1,1) sums to 2.
    return Mathf.Abs( row ) + Mathf.Abs( col ) == 1;
  }

  /// <summary>右座標被っているか</summary>
  public bool HasRight() {
    return 0 < col;
  }

  /// <summary>左座標被っているか</summary>
  public bool HasLeft() {
    return col < 0;
  }

  /// <summary>上座標被っているか</summary>
  public bool HasUp() {
    return 0 < row;
  }

  /// <summary>下座標被っているか</summary>
  public bool HasDown() {
    return row < 0;
  }

  /// <summary>ハッシュコード</summary>
  public override int GetHashCode () {
    // Equal indices always hash alike. Distinct ones may still collide, and Equals settles those
    // cases.
    return row << 16 ^ col;
  }

  /// <summary>Equalコード</summary>
  public override bool Equals ( object obj ) {
    // Null and boxed values of any other type are never equal.
    if( !( obj is CellIndex ) ) {
      return false;
    }
    CellIndex c = (CellIndex)obj;
    return this == c;
  }

  /// <summary>加算オペレータ</summary>
  public static CellIndex operator + ( CellIndex a, CellIndex b ) {
    return new CellIndex( a.row + b.row, a.col + b.col );
  }
  /// <summary>減算オペレータ</summary>
  public static CellIndex operator - ( CellIndex a, CellIndex b ) {
    return new CellIndex( a.row - b.row, a.col - b.col );
  }

  /// <summary>単項マイナス (符号反転)</summary>
  public static CellIndex operator - ( CellIndex a ) {
    return new CellIndex( -a.row, -a.col );
  }

  /// <summary>加算</summary>
  public static CellIndex operator + ( CellIndex a, int b ) {
    // Adds the scalar to both components, so (2,3) + 1 gives (3,4).
    return new CellIndex( a.row + b, a.col + b );
  }

  /// <summary>減算</summary>
  public static CellIndex operator - ( CellIndex a, int b ) {
    return new CellIndex( a.row - b, a.col - b );
  }

  /// <summary>乗算 (右)</summary>
  public static CellIndex operator * ( CellIndex a, int b ) {
    return new CellIndex( a.row * b, a.col * b );
  }
  /// <summary>乗算 (左)</summary>
  public static CellIndex operator * ( int a, CellIndex b ) {
    return new CellIndex( a * b.row, a * b.col );
  }

  /// <summary>同一判定</summary>
  public static bool operator == ( CellIndex a, CellIndex b ) {
    return ( a.row == b.row ) && ( a.col == b.col );
  }

  /// <summary>同一判定</summary>
  public static bool operator != ( CellIndex a, CellIndex b ) {
    return ( a.row != b.row ) || ( a.col != b.col );
  }

  /// <summary>より小さいかどうか</summary>
  public static bool operator < ( CellIndex a, CellIndex b ) {
    // The ordering operators hold only when both components satisfy them, so they form no total
    // order. For example, (0,5) and (1,2) are neither < nor >= each other.
    return ( a.row < b.row && a.col < b.col );
  }

  /// <summary>より大きいかどうか</summary>
  public static bool operator > ( CellIndex a, CellIndex b ) {
    return ( a.row > b.row && a.col > b.col );
  }

  /// <summary>以下かどうか</summary>
  public static bool operator <= ( CellIndex a, CellIndex b ) {
    return ( a.row <= b.row && a.col <= b.col );
  }

  /// <summary>以上かどうか</summary>
  public static bool operator >= ( CellIndex a, CellIndex b ) {
    return ( a.row >= b.row && a.col >= b.col );
  }


  /// <summary>Vector2への型変換</summary>
  public static implicit operator Vector2 ( CellIndex v ) {
    // As with CellCount, x takes col and y takes row.
    return new Vector2( v.col, v.row );
  }
}
