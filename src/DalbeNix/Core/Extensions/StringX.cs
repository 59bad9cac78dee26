/*
 * Formats numbers for display, either by grouping digits with a separator or by shortening them to
 * their leading digits plus a magnitude suffix; the four ToStringFormated overloads turn the value
 * into a whole-number string and share Format and GetSuffix.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DalbeNix.Core.Extensions
{
    public static class StringX
    {
        public static string SeparateThousands(this int value, string separator = " ")
        {
            var valueString = value.ToString();
            var separeteValueNumber = string.Empty;
            int length = valueString.Length;

            for (int i = 1; i <= length; i++)
            {
                // Builds right to left, putting a separator before each third digit that has a digit
                // before it: 1234567 gives "1 234 567", -123456 gives "-123 456".
                separeteValueNumber = separeteValueNumber.Insert(0, valueString[length - i].ToString());
                
                if(i % 3 == 0 && i < length && char.IsDigit(valueString[length - i - 1]))
                    separeteValueNumber = separeteValueNumber.Insert(0, separator);
            }

            return separeteValueNumber;
        }

        public static string ToStringFormated(this float value)
        {
            // F0 rounds to a whole number first, so 1499.6 becomes "1500" and then "1K".
            return Format(value.ToString("F0"));
        }

        public static string ToStringFormated(this int value)
        {
            return Format(value.ToString());
        }
        
        public static string ToStringFormated(this decimal value)
        {
            return Format(value.ToString("F0"));
        }

        public static string ToStringFormated(this double value)
        {
            return Format(value.ToString("F0"));
        }
        
        private static string Format(string _number)
        {
            // Keep the leading digits and count the groups of three that follow
            var numberOfThousands = (_number.TrimStart('-').Length - 1) / 3;
            if (numberOfThousands < 0)
                numberOfThousands = 0;
            
            // Drops three trailing digits per group: "1234567" has two groups, so "1" plus "M"
            // gives "1M"; a minus sign stays in front, as in "-1234" becoming "-1K".
            return _number.Substring(0, _number.Length - numberOfThousands * 3) + GetSuffix(numberOfThousands);
        }
        
        private static string GetSuffix(int numberOfThousands)
        {
            // Past six groups the suffix becomes an exponent: seven groups give "e21", so a
            // 23-digit number shows as its first two digits followed by "e21".
            return numberOfThousands switch
            {
                0 => "",
                1 => "K",
                2 => "M",
                3 => "B",
                4 => "T",
                5 => "Qa",
                6 => "Qi",
                _ => $"e{numberOfThousands * 3}"
            };
        }
    }
}
