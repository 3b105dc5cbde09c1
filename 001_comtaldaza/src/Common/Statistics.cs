using System;
using System.Collections;

namespace com.taldaza.Common
{
  /// <summary>
  /// Definition for a statistics class
  /// </summary>
  public class Statistics
  {
    private const int MAXIMA = 0;
    private const int MINIMA = 1;

    /// <summary>
    /// Creates an instance of Statistics
    /// </summary>
    public Statistics()
    {
    }

    /// <summary>
    /// Returns 1 at the midpoint of [min, max], 0 at either bound and a negative value outside it.
    /// For example, with min 0 and max 10, a value of 5 gives 1 and a value of 8 gives 0.4. It
    /// divides by zero when min equals max.
    /// </summary>
    private double DetermineDeficiency(double value, double min, double max)
    {
      double mid = min + (max - min) / 2;
      double halfRange = Math.Abs(0.5 * (max - min));

      return (halfRange - Math.Abs(value - mid)) / halfRange;
    }

    /// <summary>
    /// Returns the number of items in the data array.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static int Count(object[] data)
    {
      return data.Length;
    }

    /// <summary>
    /// Calculates the minimum value in the data array.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static double Minimum(object[] data)
    {
      // Throws on an empty array, because element zero is read before the loop. The loop starts at
      // zero, so element zero is compared with itself, which does no harm.
      double minValue = Convert.ToDouble(data[0]);

      for (int i = 0; i < data.Length; i++)
      {
	minValue = Math.Min(minValue, Convert.ToDouble(data[i]));
      }

      return minValue;
    }

    /// <summary>
    /// Calculates the minimum value in the data array.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static float Minimum(float[] data)
    {
      float minValue = data[0];

      for (int i = 0; i < data.Length; i++)
      {
          minValue = Math.Min(minValue, data[i]);
      }

      return minValue;
    }

    /// <summary>
    /// Calculates the minimum value in the data array.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static double Minimum(double[] data)
    {
      double minValue = data[0];

      for (int i = 0; i < data.Length; i++)
      {
	minValue = Math.Min(minValue, data[i]);
      }

      return minValue;
    }

    /// <summary>
    /// Calculates the mean of the local minima in the data
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static float MeanLocalMinima(float[] data)
    {
      return Mean(LocalMinima(data));
    } // end MeanLocalMinima method

    /// <summary>
    /// Finds all the local minima in the data
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static float[] LocalMinima(float[] data)
    {
      int[] time;
      return LocalMinima(data, out time);
    }

    /// <summary>
    /// Finds all the local minima in the data
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static float[] LocalMinima(float[] data, out int[] time)
    {
      // The return value is discarded, so data is smoothed here only if MovingAverage changes the
      // array in place.
      Filter.MovingAverage(data, 5);

      // Each range spans a stretch of the 11-point smoothed curve that lies below its mean, so the
      // minimum of each range is taken as one local minimum.
      ArrayList ranges = PeakRanges(data, MINIMA);
      int size = ranges.Count;

      float[] minima = new float[size];

      time = new int[size];
      int i;
      for (i = 0; i < size; i++)
	minima[i] = float.PositiveInfinity;

      IEnumerator enumerator = ranges.GetEnumerator();

      for (int index = 0; index < size; index++)
      {
	// The enumerator yields ranges in the order PeakRanges added them, so minima and time stay
	// index-aligned with the ranges.
	enumerator.MoveNext();
	Range range = (Range)enumerator.Current;
	for (int j = range.start; j <= range.end; j++)
	{
	  if (data[j] < minima[index])
	  {
	    minima[index] = data[j];
	    time[index] = j;
	  }
	}
      }
      return minima;
    }

    /// <summary>
    /// Calculates the maximum value in the data array.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static double Maximum(object[] data)
    {
      double maxValue = Convert.ToDouble(data[0]);

      for (int i = 0; i < data.Length; i++)
      {
	maxValue = Math.Max(maxValue, Convert.ToDouble(data[i]));
      }

      return maxValue;
    }
    
    /// <summary>
    /// Calculates the maximum value in the data array.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static float Maximum(float[] data)
    {
      float maxValue = data[0];

      for (int i = 0; i < data.Length; i++)
      {
	maxValue = Math.Max(maxValue, data[i]);
      }

      return maxValue;
    }
    
    /// <summary>
    /// Calculates the maximum value in the data array.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static double Maximum(double[] data)
    {
      double maxValue = data[0];

      for (int i = 0; i < data.Length; i++)
      {
        maxValue = Math.Max(maxValue, data[i]);
      }

      return maxValue;
    }

    /// <summary>
    /// Calculates the mean of the local maxima in the data.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static float MeanLocalMaxima(float[] data)
    {
      return Mean(LocalMaxima(data));
    }

    /// <summary>
    /// Finds the local maxima in the data.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static float[] LocalMaxima(float[] data)
    {
      int[] time;
      return LocalMaxima(data, out time);
    }

    /// <summary>
    /// Finds the local maxima in the data.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static float[] LocalMaxima(float[] data, out int[] time)
    {
      // Same in-place smoothing assumption as in LocalMinima.
      Filter.MovingAverage(data, 5);

      ArrayList ranges = PeakRanges(data, MAXIMA);
      int size = ranges.Count;

      float[] maxima = new float[size];

      time = new int[size];
      int i;
      for (i = 0; i < size; i++)
	maxima[i] = float.NegativeInfinity;

      IEnumerator enumerator = ranges.GetEnumerator();

      for (int index = 0; index < size; index++)
      {
	enumerator.MoveNext();
	Range range = (Range)enumerator.Current;
	for (int j = range.start; j <= range.end; j++)
	{
	  if (data[j] > maxima[index])
	  {
	    maxima[index] = data[j];
	    time[index] = j;
	  }
	}
      }
      return maxima;
    }

    /// <summary>
    /// Calculates the mean (average) value of the  data array.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static double Mean(object[] data)
    {
      double sum = 0.0;
      for (int i = 0; i < data.Length; i++)
      {
	sum += Convert.ToDouble(data[i]);
      }

      // An empty array gives NaN from 0/0 rather than throwing an exception.
      return sum / data.Length;
    }
    
    /// <summary>
    /// Calculates the mean (average) value of the  data array.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static float Mean(float[] data)
    {
      float sum = 0.0f;
      for (int i = 0; i < data.Length; i++)
      {
	sum += data[i];
      }

      // An empty array gives NaN. MeanLocalMinima and MeanLocalMaxima also get NaN when no peak is
      // found.
      return sum / data.Length;
    }
    
    /// <summary>
    /// Calculates the mean (average) value of the  data array.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static double Mean(double[] data)
    {
      double sum = 0.0;
      for (int i = 0; i < data.Length; i++)
      {
        sum += data[i];
      }

      return sum / data.Length;
    }

    /// <summary>
    /// Calculates the standard deviation of the data array.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static float StandardDeviation(float[] data)
    {
      float sum = 0.0f;
      // This is the sample deviation (n - 1). With a single element, dof is 0 and the result is
      // NaN.
      int dof = data.Length - 1;
      float Xbar = Mean(data);
      for (int i = 0; i < data.Length; i++)
      {
	sum += (data[i] - Xbar) * (data[i] - Xbar);
      }
      
      float variance = sum / dof;
      return (float)Math.Sqrt(variance);
    }

     /// <summary>
     /// Returns the coefficient of variation for the data array
     /// </summary>
     /// <param name="data"></param>
     /// <returns></returns>
    public static float CoefficientOfVariation (float [] data)
    {
      // The result is infinite when the mean is zero.
      return Math.Abs(StandardDeviation(data) / Mean(data));
    }

    /// <summary>
    /// Returns the range of motion for the given data.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static float RangeOfMotion(float[] data)
    {
      // Both calls smooth data in place before measuring, so the caller's array is changed by this
      // call.
      return  MeanLocalMaxima(data) - MeanLocalMinima(data);
    }

    /// <summary>
    /// Returns an array of ranges of whichPeaks, which can be 
    /// MINIMA or MAXIMA.
    /// </summary>
    /// <param name="data"></param>
    /// <param name="whichPeaks"></param>
    /// <returns></returns>
    public static ArrayList PeakRanges(float[] data, int whichPeaks)
    {
      ArrayList peaks = new ArrayList();

      bool found = false;

      // The seed values make the first crossing unable to complete a range by itself. For maxima,
      // start begins high, so an up-crossing followed by a down-crossing is needed before end >
      // start.
      int start = data.Length - 1;
      int end = 0;

      if (whichPeaks == MINIMA)
      {
        start = 0;
        end = data.Length - 1;
      }

      float mean = Mean(data);

      // The crossings are found on an 11-point moving average, so noise near the mean does not
      // split peaks. The mean itself comes from the unsmoothed data.
      float [] filteredData = Filter.MovingAverage(data, 11);

      for (int i = 1; i < data.Length; i++)
      {
        // The comparisons are strict, so a sample exactly equal to the mean counts as neither an
        // up- nor a down-crossing.
        if (filteredData[i - 1] < mean && filteredData[i] > mean)
        {
          start = i;
          found = true;
        }

        if (filteredData[i - 1] > mean && filteredData[i] < mean)
        {
          end = i;
          found = true;
	}

	if (whichPeaks == MAXIMA)
	{
	  // A maximum range runs from an up-crossing to the next down-crossing. Resetting found means
	  // a range is only added again after a new crossing.
	  if (found && end > start)
	  {
	    found = false;
	    peaks.Add(new Range(start, end));
	  }
	}
	else
	  if (found && start > end)
	{
	  found = false;
	  // A minimum range runs from a down-crossing to the next up-crossing, so end and start are
	  // swapped to keep the start index below the end index.
	  peaks.Add(new Range(end, start));
	}
      }

      return peaks;
    }

    /// <summary>
    /// <code>Stats StudentT(float[] data, double norm, double conf)</code>
    /// Tests the distribution of the <code>data</code> array against the test
    /// distribution <code>norm</code>, at <code>conf</code> (0..1)confidence
    /// using StudentT t statistic resides in Stats.StudentT.
    /// </summary>
    public static Stats StudentT(float[] data, double norm, double conf)
    {
      double mean = Mean(data);
      double stddev = StandardDeviation(data);
      int data_size = data.Length;
      return StudentT(mean, stddev, data_size, norm, conf);
    }//end of void StudentT( float[], double, double)

    /// <summary>
    /// <code>Stats StudentT(double x, double s, int n, double norm, double conf)</code>
    /// Tests the distribution of the <code>data</code> array against the test
    /// distribution <code>norm</code>, at <code> conf *100%</code> confidence
    /// using StudentT t statistic resides in Stats.StudentT.
    /// </summary>
    public static Stats StudentT(double x, double s, int n, double norm, double conf)
    {
      Stats stats = new Stats();
      stats.Confidence = conf;
      // One-sample t = (mean - norm) / (s / sqrt(n)). For example, mean 10, norm 8, s 4 and n 16
      // give t = 2.
      stats.StudentT = (x - norm) / (s / Math.Sqrt(n));
      stats.DegreesOfFreedom = n - 1;
      // StudentTProbability returns a two-tailed value, so it is halved to give a one-tailed p.
      stats.Probability = StudentTProbability(Math.Abs(stats.StudentT), stats.DegreesOfFreedom) / 2;
      stats.StudentTQuantile = StudentTQuantile(1 - conf, stats.DegreesOfFreedom, Tail.Upper);
      // The flag is true when t exceeds the upper-tail quantile. It compares the signed t, so a
      // large negative t never sets it. When conf is out of range, the quantile is -1.
      stats.NullHypothesis = (stats.StudentT > stats.StudentTQuantile);
      return stats;
    }//end of void StudentT( double, double, int, double, double)

    /// <summary>
    /// Stats StudentT(float[] data1, float[] data2, double conf)
    /// </summary>
    public static Stats StudentT(float[] data1, float[] data2, double conf)
    {
      double mean1 = Mean(data1);
      double stddev1 = StandardDeviation(data1);
      int data_size1 = data1.Length;
      double mean2 = Mean(data2);
      double stddev2 = StandardDeviation(data2);
      int data_size2 = data2.Length;
      return StudentT(mean1, stddev1, data_size1, mean2, stddev2, data_size2, conf);

    }//end of void StudentT( float[], float[], double)

    /// <summary>
    /// <code>Stats StudentT(double x1, double s1, int n1, double x2, double s2, int n2, double conf)</code>
    /// Tests the distribution of the <code>data1</code> array against the distribution of
    /// the <code>data2</code> array, at <code>conf*100%</code> confidence 
    /// using StudentT t statistic resides in Stats.StudentT.
    /// </summary>
    public static Stats StudentT(double x1, double s1, int n1, double x2, double s2, int n2, double conf)
    {
      Stats stats = new Stats();
      stats.Confidence = conf;
      // Pooled standard deviation, weighted by each sample's degrees of freedom. It assumes both
      // samples share the same variance.
      double pv = Math.Sqrt(((n1 - 1) * s1 * s1 + (n2 - 1) * s2 * s2) / (n1 + n2 - 2));
      // For example, n1 = n2 = 10, pooled deviation 2 and a mean gap of 2 give t = 2 / (2 *
      // sqrt(0.2)), which is about 2.24.
      stats.StudentT = (x1 - x2) / (pv * Math.Sqrt(1.0 / n1 + 1.0 / n2));
      stats.DegreesOfFreedom = n1 + n2 - 2;
      stats.Probability = StudentTProbability(Math.Abs(stats.StudentT), stats.DegreesOfFreedom) / 2;
      stats.StudentTQuantile = StudentTQuantile(1 - conf, stats.DegreesOfFreedom, Tail.Upper);
      stats.NullHypothesis = (stats.StudentT > stats.StudentTQuantile);
      return stats;
    }//end of void StudentT( double, double, int, double, double, int, double)

    private static double StudentTProbability(double t, int n)
    {
      // pi2 is pi/2, computed as 2 * atan(1).
      double pi2 = Math.Atan(1) * 2;
      t = Math.Abs(t);
      double y = t / Math.Sqrt(n);
      double th = Math.Atan(y);
      if (n == 1)
      {
	return (1 - th / pi2);
      }

      double sth = Math.Sin(th);
      double cth = Math.Cos(th);
      double val;
      // Odd and even degrees of freedom use different closed-form series for the two-tailed tail
      // area. n = 1 is handled separately because the series would have no terms.
      if ((n % 2) == 1)
      {
	val = 1 - (th + sth * cth * StatCom(cth * cth, 2, n - 3, -1)) / pi2;
      }
      else
      {
	val = 1 - sth * StatCom(cth * cth, 1, n - 3, -1);
      }
      return val;
    }

    private static double StatCom(double q, int i, int j, int b)
    {
      double zz = 1;
      double z = zz;
      double k = i;
      while (k <= j)
      {
	// Each term is the previous term times q * k / (k - b), with k stepping by 2. The loop does
	// not run when i > j, and then the result is 1.
	zz = zz * q * k / (k - b);
	z = z + zz;
	k = k + 2;
      }
      return z;


    }

    private static double StudentTQuantile(double confidence, int dof)
    {
      return StudentTQuantile(confidence, dof, Tail.Upper);
    }

    private static double StudentTQuantile(double confidence, int dof, Tail tail)
    {
      // Out-of-range input returns -1 instead of throwing, so callers cannot tell this apart from
      // a real negative quantile.
      if (confidence <= 0 || confidence >= 1 || dof < 1)
      {
	return -1;
      }
      double eps = 1e-12;
      double pi2 = Math.Atan(1) * 2;
      bool neg;
      double p;
    
      // Folds the request into a two-tailed probability p and records in neg whether the result
      // must be negated.
      if ((tail == Tail.Lower && confidence > 0.5) || (tail == Tail.Upper && confidence < 0.5))
      {
	neg = false;
	p = 2 * ((tail == Tail.Lower) ? 1 - confidence : confidence);
      }
      else
      {
	neg = true;
	p = 2 * ((tail == Tail.Lower) ? confidence : 1 - confidence);
      }

      double ret;

      // For two degrees of freedom the quantile has an exact closed form.
      if (Math.Abs(dof-2) < eps)
      {
	ret = Math.Sqrt(2 / (p * (2 - p)) - 2);
      }
      else
	if (dof < 1 + eps)
      {
	double a = p * pi2;
	ret = Math.Cos(a) / Math.Sin(a);
      }
      else
      {
	double a = 1 / (dof - 0.5);
	double b = 48 / (a * a);
	double c = ((20700 * a / b - 98) * a - 16) * a + 96.36;
	double d = ((94.5 / (b + c) - 3) / b + 1) * Math.Sqrt(a * pi2) * dof;
	double x = Math.Pow(d * p, 2.0 / dof);
	
	// Chooses between an expansion built on the normal quantile and a direct small-x formula.
	if (x > 0.05 + a)
	{
	  double y = qnorm(0.5 * p);
	  x = y * y;
	  if (dof < 5)
	  {
	    c = c + 0.3 * (dof - 4.5) * (y + 0.6);
	  }
	  c = (((0.05 * d * y - 5) * y - 7) * y - 2) * y + b + c;
	  x = (((((0.4 * x + 6.3) * x + 36) * x + 94.5) / c - x - 3) / b + 1) * y;
	  x = a * x * x;
	  // Below 0.002, exp(x) - 1 is replaced by its series so precision is not lost.
	  if (x > 0.002)
	  {
	    x = Math.Exp(x) - 1;
	  }
	  else
	  {
	    x = (0.5 * x + 1) * x;
	  }
	}
	else
	{
	  x = ((1 / (((dof + 6) / (dof * x) - 0.089 * d - 0.822) * (dof + 2) * 3) + 0.5 / (dof + 4)) * x - 1) * (dof + 1) / (dof + 2) + 1 / x;
	}
	ret = Math.Sqrt(dof * x);
      }

      if (neg)
      {
	ret = -ret;
      }

      return ret;
    }

    private static double qnorm(double p)
    {
      double split = 0.42;

      double a0 = 2.50662823884;
      double a1 = -18.61500062529;
      double a2 = 41.39119773534;
      double a3 = -25.44106049637;
      double b1 = -8.4735109309;
      double b2 = 23.08336743743;
      double b3 = -21.06224101826;
      double b4 = 3.13082909833;
      double c0 = -2.78718931138;
      double c1 = -2.29796479134;
      double c2 = 4.85014127135;
      double c3 = 2.32121276858;
      double d1 = 3.54388924762;
      double d2 = 1.63706781897;

      double val;
      double r;

      double q = p - 0.5;

      // The central region uses one rational approximation and the tails use another, in sqrt(-log
      // r).
      if (Math.Abs(q) <= split)
      {
	r = q * q;
	val = q * (((a3 * r + a2) * r + a1) * r + a0) / ((((b4 * r + b3) * r + b2) * r + b1) * r + 1);
      }
      else
      {
	r = p;
	if (q > 0)
	{
	  r = 1 - p;
	}

	if (r > 0)
	{
	  r = Math.Sqrt(-Math.Log(r));
	  val = (((c3 * r + c2) * r + c1) * r + c0) / ((d2 * r + d1) * r + 1);
	  if (q < 0)
	  {
	    val = -val;
	  }
	}
	else
	{
	  // For p of 0 or 1 this returns 0 rather than an infinity.
	  val = 0;
	}
      }
      return val;

    }
  }
}
