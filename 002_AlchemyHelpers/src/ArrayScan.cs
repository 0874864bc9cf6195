using System;
using System.Collections.Generic;
using System.Linq;

namespace Alchemy.Helpers
{
    /// <summary>
    /// scans and compare arrays 
    /// </summary>
    public class ArrayScan
    {
        /// <summary>
        /// Check whether two integer arrays are equal.
        /// </summary>
        /// <param name="array1">The array1.</param>
        /// <param name="array2">The array2.</param>
        /// <returns>
        /// 	<c>true</c> if the specified array1 is equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool CheckArrayEquality(int[] array1, int[] array2)
        {
            // Equality is positional and length-sensitive, and two empty arrays are equal. A null
            // argument throws.
            if (array1.Length != array2.Length)
                return false;
            for (int i = 0; i < array1.Length; i++)
                if (array1[i] != array2[i])
                    return false;
            return true;
        }

        /// <summary>
        /// Checks the list equality.
        /// </summary>
        /// <param name="list1">The list1.</param>
        /// <param name="list2">The list2.</param>
        /// <returns>
        /// 	<c>true</c> if the specified list1 is equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool CheckListEquality(List<int> list1, List<int> list2)
        {
            if (list1.Count != list2.Count)
                return false;
            for (int i = 0; i < list1.Count; i++)
                if (list1[i] != list2[i])
                    return false;
            return true;
        }

        /// <summary>
        /// Check the values of two integer arrays and returns the count.
        /// </summary>
        /// <param name="list1">The list1.</param>
        /// <param name="list2">The list2.</param>
        /// <returns></returns>
        public static int CheckIntegerArrays(List<int[]> list1, List<int[]> list2)
        {
            // This counts how many arrays in list1 have no equal array in list2. For example,
            // list1 {[1,2],[3]} and list2 {[3]} give 1.
            int count = 0;
            int missCount;

            foreach (int[] item in list1)
            {
                // The count starts as a miss and is cleared by any match. Duplicates in list1 are
                // each counted, and the order of list2 doesn't matter.
                missCount = 1;
                foreach (int[] item2 in list2)
                {
                    if (CheckArrayEquality(item, item2))
                        missCount = 0;
                }
                count += missCount;
            }
            return count;
        }
    }
}
