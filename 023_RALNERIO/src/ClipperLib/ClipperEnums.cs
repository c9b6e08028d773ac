/*
 * Named option sets for polygon clipping and offsetting; since no values are assigned, each enum's
 * first member is 0 and is the default.
 */
namespace ClipperLib {

  public enum ClipType { ctIntersection, ctUnion, ctDifference, ctXor };

  internal enum Direction { dRightToLeft, dLeftToRight };

  internal enum EdgeSide { esLeft, esRight };

  public enum EndType { etClosedPolygon, etClosedLine, etOpenButt, etOpenSquare, etOpenRound };

  public enum JoinType { jtSquare, jtRound, jtMiter };

  public enum PolyFillType { pftEvenOdd, pftNonZero, pftPositive, pftNegative };

  public enum PolyType { ptSubject, ptClip };
}
