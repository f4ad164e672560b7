namespace Panther.Core.Extensions
{
    public static class NumberExtensions
    {
        public static T Constrain<T>(this T value, T min, T max) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
                return min;

            return value.CompareTo(max) > 0 ? max : value;
        }

        /// <summary>
        /// To the next whole number away from zero: 0.2 gives 1, -0.2 gives -1.
        /// </summary>
        public static double RoundAwayFromZero(this double value)
        {
            return value < 0 ? Math.Floor(value) : Math.Ceiling(value);
        }

        public static int RoundUpToMultipleOf(this int value, int multiple)
        {
            return (value + multiple - 1) / multiple * multiple;
        }

        /// <summary>
        /// Every whole divisor of the value, smallest first.
        /// </summary>
        public static IEnumerable<int> Factors(this int value)
        {
            var small = new List<int>();
            var large = new List<int>();
            for (var i = 1; i * i <= value; i++)
            {
                if (value % i != 0)
                    continue;

                small.Add(i);
                if (i != value / i)
                    large.Add(value / i);
            }

            large.Reverse();
            return small.Concat(large);
        }

        /// <summary>
        /// An odd value goes up to the next even one.
        /// </summary>
        public static int MakeEven(this int value)
        {
            return value % 2 == 0 ? value : value + 1;
        }

        /// <summary>
        /// The letter of a number: by default 1 is "A", 2 is "B"; firstNumber says which number
        /// gets firstLetter.
        /// </summary>
        public static string ToLetter(this int number, int firstNumber = 1, char firstLetter = 'A')
        {
            return ((char)(firstLetter + number - firstNumber)).ToString();
        }
    }
}
