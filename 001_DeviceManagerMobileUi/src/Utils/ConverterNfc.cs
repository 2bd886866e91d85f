/*
 * Static conversions between the string, int and bool forms of tag values. The parsing methods use
 * Int32.Parse and Double.Parse with the current culture and throw on malformed input.
 */
using System;
using System.Collections.Generic;

namespace DeviceManagerMobileUi.Utils
{
    public class ConverterNfc
    {
        /// <summary>
        /// Drops the first and last characters, splits the rest on '/', and parses each part into a
        /// three-slot array. "[4/5/6]" gives 4, 5, 6, and "[4/5]" gives 4, 5, 0; more than three
        /// parts would index past the array.
        /// </summary>
        public static List<Object> toListInt(string value)
        {
            List<Object> list = new List<Object>();
            int[] converted = new int[3];
            value = value.Substring(1);
            value = value.Substring(0, value.Length - 1);

            String[] split = value.Split('/');

            int i = 0;

            foreach (String str in split)
            {
                converted[i] = toInt(str);
                i++;
            }

            foreach (int integer in converted)
            {
                list.Add(integer);
            }

            return list;
        }

        /// <summary>
        /// Only the exact string "1" is true; "true", " 1" and "2" are false.
        /// </summary>
        public static bool toBool(string value)
        {
            if (value.Equals("1"))
            {
                return true;
            }

            return false;
        }

        public static bool toBool(int value)
        {
            if (value.Equals(1))
            {
                return true;
            }

            return false;
        }

        public static int toInt(bool value)
        {
            if (value == true)
            {
                return 1;
            }

            return 0;
        }

        public static int toInt(Object value)
        {
            return Int32.Parse(value.ToString());
        }

        public static String toString(Object value)
        {
            return value.ToString();
        }

        public static double toDouble(string value)
        {
            return Double.Parse(value);
        }

        public static int toInt(string value)
        {
            return Int32.Parse(value);
        }

        /// <summary>
        /// Parses decimal text and formats it as at least two uppercase hex digits: "10" gives
        /// "0A", and "255" gives "FF".
        /// </summary>
        public static string toHexa(string value)
        {
            return toInt(value).ToString("X2");
        }
    }
}
