/*
 * Wraps a coin amount in a double and gives it arithmetic, comparison and implicit conversion from
 * int and double, so plain numbers can be added to or multiplied into amounts. The display helpers
 * in CashExtensions build a CashExt to format the value and fetch its icon.
 */
using UnityEngine;

namespace SpaceClicker_Core
{
    public struct Cash
    {
        private double coins;

        public Cash(double coins)
        {
            this.coins = coins;
        }

        public double Coins { get => coins; set => coins = value; }

        public static Cash operator +(Cash c1, Cash c2) => new Cash(c1.coins + c2.coins);
        public static Cash operator -(Cash c1, Cash c2) => new Cash(c1.coins - c2.coins);
        /// <summary>
        /// Cash times Cash multiplies the raw amounts.
        /// </summary>
        public static Cash operator *(Cash c1, Cash c2) => new Cash(c1.coins * c2.coins);
        public static bool operator ==(Cash c1, Cash c2) => c1.coins == c2.coins;
        public static bool operator !=(Cash c1, Cash c2) => c1.coins != c2.coins;

        public static Cash operator +(Cash c, double amount) => new Cash(c.coins + amount);
        public static Cash operator -(Cash c, double amount) => new Cash(c.coins - amount);
        public static Cash operator *(Cash c, double amount) => new Cash(c.coins * amount);
        public static Cash operator +(Cash c, int amount) => new Cash(c.coins + amount);
        public static Cash operator -(Cash c, int amount) => new Cash(c.coins - amount);
        public static Cash operator *(Cash c, int amount) => new Cash(c.coins * amount);
        public static Cash operator *(double amount, Cash c) => new Cash(c.coins * amount);
        public static Cash operator -(Cash c) => new Cash(-c.coins);


        public static implicit operator Cash(int v) => new Cash(v);
        /// <summary>
        /// These conversions let code such as sum += ratio mix doubles with Cash.
        /// </summary>
        public static implicit operator Cash(double v) => new Cash(v);

        public override string ToString()
        {
            return string.Format("{0:0.00}", coins);
        }
    }
    
    public static class CashExtensions
    {
        /// <summary>
        /// HasAmmount counts an equal amount as enough, while GreaterThan needs strictly more.
        /// </summary>
        public static bool HasAmmount(this Cash c1, Cash c2) => c1.Coins >= c2.Coins;
        public static bool GreaterThan(this Cash c1, Cash c2) => (c1.HasAmmount(c2) && c1.Coins > c2.Coins);
        /// <summary>
        /// Each call builds a new CashExt, which formats the value again.
        /// </summary>
        public static ValueAsString ValueAsString(this Cash c) => new CashExt(c).ValueAsString;
        public static string GetIcon(this Cash c) => new CashExt(c).CashIcon;
    }
}
