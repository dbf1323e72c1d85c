/*
 * Limits what can be typed into a numeric text field by testing, on each edit, the text as it
 * would become after the edit. Returning an empty string throws the typed characters away,
 * returning the source text keeps them, and returning "0." turns a lone decimal point into a
 * leading zero. There are two modes. When both min and max are positive, the value must also stay
 * in range and may contain only one point; otherwise only the digit counts before and after the
 * point are checked. A parse error is swallowed and the edit is accepted.
 */
using Android.Text;
using Java.Lang;
using System;
using String = Java.Lang.String;

namespace TALRIVIA.Droid.TALRIVIA.Classes
{
    internal class DecimalFilter : Java.Lang.Object, IInputFilter
    {
        /// <summary>
        /// Maximum digits without a point, and maximum digits after the point.
        /// </summary>
        private int beforeDecimal;
        private int afterDecimal;

        /// <summary>
        /// Both stay 0 unless the four-argument constructor is used, which leaves the range checks
        /// off.
        /// </summary>
        private double min;
        private double max;

        private string regex = "[0-9]+((\\.[0-9]{0,"+ 1.ToString() + "})?)||(\\.)?";

        public DecimalFilter(int digitsBeforeZero, int digitsAfterZero)
        {
            beforeDecimal = digitsBeforeZero;
            afterDecimal = digitsAfterZero;
        }

        public DecimalFilter(int digitsBeforeZero, int digitsAfterZero, int min, int max) : this(digitsBeforeZero, digitsAfterZero)
        {
            this.min = min;
            this.max = max;
        }

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            // The candidate is the text as it would be after the edit, with the new characters
            // placed at the cursor. For example, "12" plus "5" typed at the end is tested as "125".
            string filteredStringFromNumericEditText1 = dest.ToString().Substring(0, dstart) + source.ToString().Substring(start, end - start) + dest.ToString().Substring(dend);

            try
            {

                // Range mode needs both bounds above zero, so a min of 0 falls back to the digit
                // checks only.
                if (min > 0 && max > 0)
                {
                    if (filteredStringFromNumericEditText1.Equals("."))
                    {
                        return new String("");
                    }

                    // Counts the points so that a second one, as in "1.2.", is rejected before the
                    // parse below.
                    if (filteredStringFromNumericEditText1.Contains("."))
                    {
                        int count = 0;
                        if (filteredStringFromNumericEditText1.Length > 0)
                        {
                            for (int i = 0; i < filteredStringFromNumericEditText1.Length; i++)
                            {
                                if (filteredStringFromNumericEditText1[i].ToString() == ".")
                                {
                                    count++;
                                }
                            }
                        }
                        if (count > 1)
                        {
                            return new String("");
                        }
                    }


                    // A partial entry above max is rejected; one below min only once it can no longer
                    // grow. With min 10 and max 100, "125" is rejected, while a first digit of 5 is allowed.
                    if (System.Convert.ToDouble(filteredStringFromNumericEditText1) > max)
                    {
                        return new String("");
                    }
                    if (System.Convert.ToDouble(filteredStringFromNumericEditText1) < min
                        && (filteredStringFromNumericEditText1.Contains(".") || filteredStringFromNumericEditText1.Length >= beforeDecimal))
                    {
                        return new String("");
                    }



                    // With no point the whole text counts as the integer part: with beforeDecimal
                    // 3, "999" is allowed but "1000" is rejected.
                    if (filteredStringFromNumericEditText1.ToString().IndexOf(".") == -1)
                    {
                        if (filteredStringFromNumericEditText1.Length > beforeDecimal)
                        {
                            return new String("");
                        }
                    }
                    else
                    {
                        // Keeps only the digits after the first point. With afterDecimal 2,
                        // "3.456" leaves "456", which is three digits, so the edit is rejected.
                        filteredStringFromNumericEditText1 = filteredStringFromNumericEditText1.Substring(filteredStringFromNumericEditText1.IndexOf(".") + 1);
                        if (filteredStringFromNumericEditText1.Length > afterDecimal)
                        {
                            return new String("");
                        }
                    }
                }
                else
                {

                    // Typing a point into an empty field yields "0." instead of a bare point.
                    if (filteredStringFromNumericEditText1.Equals("."))
                    {
                        return new String("0.");
                    }


                    if (filteredStringFromNumericEditText1.ToString().IndexOf(".") == -1)
                    {
                        if (filteredStringFromNumericEditText1.Length > beforeDecimal)
                        {
                            return new String("");
                        }
                    }
                    else
                    {
                        filteredStringFromNumericEditText1 = filteredStringFromNumericEditText1.Substring(filteredStringFromNumericEditText1.IndexOf(".") + 1);
                        if (filteredStringFromNumericEditText1.Length > afterDecimal)
                        {
                            return new String("");
                        }
                    }
                }
            }
            catch (System.Exception)
            {

            }



            return new String(source.ToString());
        }
    }
}
