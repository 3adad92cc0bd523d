/*
 * Computes edit distance by dynamic programming, keeping two table rows instead of the full grid.
 */
using System;

namespace DocumentLogoReplacer
{
    public class Levenshtein
    {
        /// <summary>
        /// The edit distance: the fewest single-character insertions, deletions and substitutions
        /// that turn s into t.
        /// </summary>
        public int iLD(string s, string t)
        {
            int[] previous = new int[t.Length + 1];
            int[] current = new int[t.Length + 1];
            for (int j = 0; j <= t.Length; j++)
            {
                previous[j] = j;
            }
            for (int i = 1; i <= s.Length; i++)
            {
                current[0] = i;
                for (int j = 1; j <= t.Length; j++)
                {
                    int cost = s[i - 1] == t[j - 1] ? 0 : 1;
                    // For "cat" to "cut" the last row is 3,2,2,1, giving 1.
                    current[j] = Math.Min(Math.Min(current[j - 1] + 1, previous[j] + 1), previous[j - 1] + cost);
                }
                // After the swap the newest row is in previous, which is returned; an empty s
                // returns t.Length.
                int[] swap = previous;
                previous = current;
                current = swap;
            }
            return previous[t.Length];
        }
    }
}
