using System;

namespace com.taldaza.Common
{
  /// <summary>
  /// Used to define begining and ending indexes of ranges in data.
  /// </summary>
  public struct Range
  {
    
    /// <summary>
    /// The starting index of the range.
    /// </summary>
    public int start;

    /// <summary>
    /// The ending index of the range
    /// </summary>
    public int end;

    /// <summary>
    /// Returns a populated Range all in one step.
    /// </summary>
    /// <param name="start">The starting index of the range</param>
    /// <param name="end">The ending index of the range</param>
    public Range(int start, int end)
    {
      // Nothing checks that start is not greater than end; PeakRanges always adds ranges with
      // start below end, and callers read both ends inclusively.
      this.start = start;
      this.end = end;
    }

  }
}
