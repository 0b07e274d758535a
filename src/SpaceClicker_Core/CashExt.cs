/*
 * Turns a Cash amount into display data. The constructor makes a single coins entry whose icon
 * comes from the common settings. Its shortened text is computed at once in the CashInfo
 * constructor by splitting the value into a power of a thousand and a short number. The matching
 * suffix and full name are then looked up in the money info table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static SpaceClicker_Core.Common;

namespace SpaceClicker_Core
{
    //implements presentation logic for Cash struct
    //(like value presentaion, shortenings, icons and other)
    public class CashExt
    {
        /// <summary>
        /// Always holds exactly one entry, of type Coins, so lookups by type and First() always
        /// find it.
        /// </summary>
        List<CashInfo> cashInfos;

        public CashExt(Cash cash)
        {
            cashInfos = new List<CashInfo>();
            CashInfo cashInfo = new CashInfo(CashType.Coins, cash.Coins, DBs.CommonSettings.CashIconTemplate);
            cashInfos.Add(cashInfo);
        }

        public double Value => GetCashValue(CashType.Coins);
        public string CashIcon => GetCashIcon(CashType.Coins);
        public ValueAsString ValueAsString => GetCashValueAsString(CashType.Coins);

        public List<CashInfo> GetInfosDescending()
        {
            return cashInfos.OrderByDescending(x => x.value).ToList();
        }

        public List<CashInfo> GetInfosDescendingGreaterThanZero()
        {
            // Empty when the coin amount is zero or negative.
            return GetInfosDescending().FindAll(x => x.value > 0);
        }

        public CashInfo GetMaxCashInfo()
        {
            return GetInfosDescending().First();
        }

        private double GetCashValue(CashType cashType)
        {
            return cashInfos.Find(x => x.type == cashType).value;
        }
        private string GetCashIcon(CashType cashType)
        {
            return cashInfos.Find(x => x.type == cashType).icon;
        }
        private ValueAsString GetCashValueAsString(CashType cashType)
        {
            return cashInfos.Find(x => x.type == cashType).valueAsString;
        }

    }

    public struct CashInfo
    {
        public CashType type;
        public double value;
        public string icon;
        public ValueAsString valueAsString;

        public CashInfo(CashType type, double value, string icon)
        {
            this.type = type;
            this.value = value;
            this.icon = icon;
            this.valueAsString = GetValueAsString(value);
        }

        private static ValueAsString GetValueAsString(double value)
        {
            ValueAsString result = new ValueAsString();
            result.suffix = string.Empty;
            result.value = string.Empty;
            result.fullName = string.Empty;

            // Zero is handled first because Log10(0) is negative infinity and could not give a
            // magnitude.
            if (value == 0)
            {
                result.value = "0";
                return result;
            }

            // mag counts whole groups of three digits. For 1,234,567, Log10 is about 6.09 and its
            // floor is 6, so mag is 2, magPow is 1,000,000 and the shorthand is 1.234567. For 0.5
            // the floor is -1, and -1/3 truncates to 0, so the value stays unscaled.
            int mag = (int)(Math.Floor(Math.Log10(value)) / 3);
            double magPow = Math.Pow(10, mag * 3);
            double shorthandValue = value / magPow;
            // A fixed en-US culture keeps the decimal separator the same on every device.
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");

            // This replaces the object created above and supplies suffix, full name and exponent;
            // value is filled in below.
            result = GetSuffixFromMag(mag);

            // Fewer decimals for larger shorthands keep about three significant digits: 1.234567
            // shows as 1.23, 45.6 as 45.6 and 456 as 456.
            if (shorthandValue < 10)
            {
                result.value = shorthandValue.ToString("N2", ci);
            }
            else if (shorthandValue < 100)
            {
                result.value = shorthandValue.ToString("N1", ci);
            }
            else
            {
                result.value = shorthandValue.ToString("N0", ci);
            }
            return result;
        }

        public static ValueAsString GetSuffixFromMag(int mag)
        {
            var valueAsString = new ValueAsString();
            if (mag == 0)
            {
                valueAsString.suffix = string.Empty;
                valueAsString.exponent = 0;
            }
            else
            {
                // An entry matches when its Exponent divided by three equals mag, so mag 2 needs
                // an entry with Exponent 6.
                var moneyInfo = DBs.MoneyInfoDB.MoneyInfos.Find(x => x.Exponent / 3 == mag);

                if (moneyInfo == null)
                {
                    // Magnitudes with no matching table entry take the last entry's names.
                    moneyInfo = DBs.MoneyInfoDB.MoneyInfos.Last();
                }

                valueAsString.suffix = moneyInfo.ShortName;
                valueAsString.fullName = moneyInfo.FullName;
                valueAsString.exponent = mag * 3;
            }

            return valueAsString;
        }
    }

    public class ValueAsString
    {
        public string value;
        public int exponent;
        public string suffix;
        public string fullName;

        public ValueAsString() {}
    }
}
