using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns large numbers into short display text: below 1000 the whole number ("999"), above it
/// three significant digits cut (not rounded) and a suffix per power of 1000: K, M, B, T,
/// q (quadrillion), Q (quintillion), s, S, O, N, D, U; past U, "1.23e39". So 1500 is "1.5K" and
/// 123456789 is "123M". decimals shows small values to two decimals ("1.2"), as ore prices under
/// 10 need.
/// </summary>
public class Converter
{
    public static Converter Instance = new Converter();

    static readonly string[] suffix = { "", "K", "M", "B", "T", "q", "Q", "s", "S", "O", "N", "D", "U" };

    // A float goes through its shortest text, so 1e15f counts as 1q, not 999.99T.
    public string GetNumberIntoString(float value, bool decimals = false, bool full = false)
    {
        return Format(double.Parse(value.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture), decimals);
    }

    public string GetNumberIntoStringDouble(double value)
    {
        return Format(value, false);
    }

    string Format(double value, bool decimals)
    {
        if (double.IsNaN(value) || double.IsInfinity(value)) { return value.ToString(CultureInfo.InvariantCulture); }
        string sign = value < 0 ? "-" : "";
        double a = Math.Abs(value);
        if (a < 1000) { return sign + (decimals ? a.ToString("0.##", CultureInfo.InvariantCulture) : Math.Floor(a).ToString(CultureInfo.InvariantCulture)); }
        int k = (int)Math.Floor(Math.Log10(a) / 3);
        double m = a / Math.Pow(1000, k);
        // Log10 can land just either side of an exact power of 1000.
        if (m >= 1000) { m /= 1000; k++; }
        if (m < 1) { m *= 1000; k--; }
        if (k >= suffix.Length) { return sign + a.ToString("0.##e0", CultureInfo.InvariantCulture); }
        double p = m < 10 ? 100 : m < 100 ? 10 : 1;
        return sign + (Math.Floor(m * p + 1e-6) / p).ToString("0.##", CultureInfo.InvariantCulture) + suffix[k];
    }
}
