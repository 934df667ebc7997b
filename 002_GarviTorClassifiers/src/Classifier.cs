/*
 * Tracks a classification byte per point and splits point indices into an active list, which
 * processing works on, and an excluded list. Each list is an array whose first count entries are
 * valid. Points can be appended, active entries dropped or reclassified by their position in the
 * active list, and indices moved between the two lists as the set of excluded classes changes. The
 * list methods rewrite these shared arrays and counts in place, so positions passed to
 * RemoveActiveIndices or ReclassifyActiveIndices refer to the active list as it stands at the
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarviTor.Utilities.Collections;

namespace GarviTor.Classifiers
{
    public class Classifier
    {
        /// <summary>
        /// One class byte per point, indexed by point index; the active and excluded lists hold
        /// indices into this array.
        /// </summary>
        protected byte[] m_Classifications;
        /// <summary>
        /// Only the first m_ActiveIndicesCount entries are valid; the array can be longer, with
        /// leftover entries past the count after removals or moves.
        /// </summary>
        protected int[] m_ActiveIndices;
        protected int[] m_ExcludedIndices;
        public int m_ActiveIndicesCount;
        public int m_ExcludedIndicesCount;

        public byte[] Classifications => m_Classifications;

        public int[] ActiveIndices => m_ActiveIndices;

        public int ActiveIndicesCount => m_ActiveIndicesCount;

        public int[] ExcludedIndices => m_ExcludedIndices;

        public int ExcludedIndicesCount => m_ExcludedIndicesCount;

        public Classifier(byte[] classifications, int[] activeIndices, int activeIndicesCount, int[] excludedIndices, int excludedIndicesCount)
        {
            m_Classifications = classifications;
            m_ActiveIndices = activeIndices;
            m_ActiveIndicesCount = activeIndicesCount;
            m_ExcludedIndices = excludedIndices;
            m_ExcludedIndicesCount = excludedIndicesCount;
        }

        /// <summary>
        /// Grows the classification array by the given number and appends the new points' indices
        /// to the active list; the new classification entries are 0. For example, with 10
        /// classifications and 4 active indices, adding 3 makes the arrays 13 and 7 long and writes
        /// 10, 11, 12 at active positions 4 to 6.
        /// </summary>
        public void AddNewData(int numberOfAdditionalPoints)
        {
            var newIndicesLength = m_ActiveIndicesCount + numberOfAdditionalPoints;

            var index = m_Classifications.Length;

            Array.Resize(ref m_Classifications, m_Classifications.Length + numberOfAdditionalPoints);
            // Sizing to the count plus the new points drops any leftover entries past the current
            // count before the new ones are written.
            Array.Resize(ref m_ActiveIndices, newIndicesLength);

            for (var i = m_ActiveIndicesCount; i < newIndicesLength; i++)
            {
                m_ActiveIndices[i] = index;
                index++;
            }

            m_ActiveIndicesCount = newIndicesLength;
        }

        /// <summary>
        /// Keeps only the active entries at the given positions (positions in the active list, not
        /// point indices) and packs them to the front in ascending order; the array keeps its
        /// length. The first indicesToRetainCount entries of the caller's array are sorted in
        /// place.
        /// </summary>
        public void RemoveActiveIndices(int[] indicesToRetain, int indicesToRetainCount)
        {
            if (indicesToRetain.Length == indicesToRetainCount)
            {
                Array.Sort(indicesToRetain);
            }
            else
            {
                Array.Sort(indicesToRetain, 0, indicesToRetainCount);
            }

            // No positions to keep empties the active list; the count then matches and the block
            // below is skipped.
            if (indicesToRetainCount == 0)
            {
                m_ActiveIndicesCount = 0;
            }

            // If the count to keep equals the active count, the list is left unchanged.
            if (indicesToRetainCount != m_ActiveIndicesCount)
            {
                int i;
                // Skips the leading positions that already sit where they belong, e.g. retaining
                // 0, 1, 4 skips 0 and 1 and starts copying at 2.
                for (i = 0; i < indicesToRetainCount && i == indicesToRetain[i]; i++){}

                // move all index data to new position in m_ActiveIndices
                for (; i < indicesToRetainCount; i++)
                {
                    // With distinct ascending positions each source is at or after its
                    // destination, so copying forward never overwrites an entry still to be read;
                    // retaining 0, 1, 4 copies entry 4 into slot 2.
                    m_ActiveIndices[i] = m_ActiveIndices[indicesToRetain[i]];
                }

                m_ActiveIndicesCount = indicesToRetainCount;
            }
        }


        /// <summary>
        /// Gives every active point except those at the listed active positions the new
        /// classification; the active list itself is unchanged. An empty list reclassifies every
        /// active point. For example, with 5 active entries and positions 3, 1, the list is sorted
        /// to 1, 3 and the points at positions 0, 2 and 4 are reclassified.
        /// </summary>
        public void ReclassifyActiveIndices(int[] indicesToNotReclassify, int indicesCount, byte classification)
        {
            if (indicesCount < 1)
            {
                for (var i = 0; i < m_ActiveIndicesCount; i++)
                {
                    m_Classifications[m_ActiveIndices[i]] = classification;
                }
                return;
            }

            // Sorted in place in the caller's array, so the gaps between consecutive kept
            // positions can be walked in one pass.
            if (indicesToNotReclassify.Length == indicesCount)
            {
                Array.Sort(indicesToNotReclassify);
            }
            else
            {
                Array.Sort(indicesToNotReclassify, 0, indicesCount);
            }

            // Checked after sorting, so the caller's array is reordered even when this throws.
            if (indicesCount > m_ActiveIndicesCount)
            {
                throw new Exception($"There cannot be more indices to reclassify than there are items, indicesToRetainCount: {indicesCount}, RetainedIndicesCount {m_ActiveIndicesCount}");
            }

            // When every active position is kept, no point is reclassified.
            if (indicesCount != m_ActiveIndicesCount)
            {
                var retainIndex = 0;
                var retainValue = indicesToNotReclassify[retainIndex];
                var classificationIndex = 0;

                // Reclassifies the positions before the first kept one.
                for (; classificationIndex < retainValue; classificationIndex++)
                {
                    m_Classifications[m_ActiveIndices[classificationIndex]] = classification;
                }

                retainIndex++;
                // Steps past each kept position; the inner loop then fills the gap up to the next
                // kept one.
                classificationIndex++;
                for (; retainIndex < indicesCount; retainIndex++)
                {
                    retainValue = indicesToNotReclassify[retainIndex];
                    for (; classificationIndex < retainValue; classificationIndex++)
                    {
                        m_Classifications[m_ActiveIndices[classificationIndex]] = classification;
                    }
                    classificationIndex++;
                }

                // Reclassifies everything after the last kept position.
                for (; classificationIndex < ActiveIndicesCount; classificationIndex++)
                {
                    m_Classifications[m_ActiveIndices[classificationIndex]] = classification;
                }
            }
        }

        /// <summary>
        /// Brings the excluded list in line with a change in the set of excluded classes: both
        /// empty does nothing, an empty new set returns every excluded index to the active list, an
        /// empty old set moves points of the new classes out, and otherwise only the difference
        /// moves.
        /// </summary>
        public void UpdateExcludedIndicesByClassification(byte[] previousExcludedClassifications, byte[] nextExcludedClassifications, byte? previousReclassificationValue)
        {
            if (CollectionUtilities.IsNullOrEmpty(previousExcludedClassifications) && CollectionUtilities.IsNullOrEmpty(nextExcludedClassifications))
            {
                return;
            }

            if (CollectionUtilities.IsNullOrEmpty(nextExcludedClassifications))
            {
                CombineActiveAndExcludedIndices();
                return;
            }

            if (CollectionUtilities.IsNullOrEmpty(previousExcludedClassifications))
            {
                ExcludeClassifications(nextExcludedClassifications);
                return;
            }

            // Same classes in the same order: the only points to move are those just given the
            // reclassification value, when that value is itself excluded.
            if (previousExcludedClassifications.SequenceEqual(nextExcludedClassifications))
            {
                if (previousReclassificationValue.HasValue && nextExcludedClassifications.Contains(previousReclassificationValue.Value))
                {
                    ExcludeClassifications(new[] { previousReclassificationValue.Value });
                }
                return;
            }

            // Classes no longer excluded return to the active list first, then newly excluded
            // classes leave it, with the points just given the previous reclassification value if
            // that value is excluded.
            IncludeClassifications(previousExcludedClassifications.Except(nextExcludedClassifications));
            // When previousReclassificationValue is null, c != null holds for every class, so the
            // filter removes nothing and only newly excluded classes move.
            ExcludeClassifications(nextExcludedClassifications.Except(previousExcludedClassifications.Where(c => c != previousReclassificationValue)));
        }

        /// <summary>
        /// Appends all excluded indices after the active ones and empties the excluded list by
        /// zeroing its count; the excluded array keeps its old contents. The active array grows
        /// only when its spare space is too small.
        /// </summary>
        public void CombineActiveAndExcludedIndices()
        {
            if (m_ExcludedIndicesCount > 0)
            {
                if (m_ActiveIndicesCount + m_ExcludedIndicesCount > m_ActiveIndices.Length)
                {
                    Array.Resize(ref m_ActiveIndices, m_ActiveIndicesCount + m_ExcludedIndicesCount);
                }
                Array.Copy(m_ExcludedIndices, 0, m_ActiveIndices, m_ActiveIndicesCount, m_ExcludedIndicesCount);
                m_ActiveIndicesCount += m_ExcludedIndicesCount;
                m_ExcludedIndicesCount = 0;
            }
        }

        public void SortActiveIndices()
        {
            // Trimming to the count first keeps leftover entries past the count from being sorted
            // into the valid range.
            ResizeActiveIndices();
            Array.Sort(m_ActiveIndices);
        }

        private void ResizeActiveIndices()
        {
            if (m_ActiveIndices.Length != m_ActiveIndicesCount)
            {
                Array.Resize(ref m_ActiveIndices, m_ActiveIndicesCount);
            }
        }

        private void ExcludeClassifications(IEnumerable<byte> classificationsToExclude)
        {
            MoveByClassifications(classificationsToExclude, ref m_ActiveIndices, ref m_ActiveIndicesCount, ref m_ExcludedIndices, ref m_ExcludedIndicesCount);
        }

        private void IncludeClassifications(IEnumerable<byte> classificationsToInclude)
        {
            MoveByClassifications(classificationsToInclude, ref m_ExcludedIndices, ref m_ExcludedIndicesCount, ref m_ActiveIndices, ref m_ActiveIndicesCount);
        }

        /// <summary>
        /// Moves every index in from whose classification is in the given set to the end of to,
        /// packing the rest to the front of from; both lists keep their relative order. The ref
        /// parameters let a resize of to replace the field it came from, and the counts are updated
        /// through them.
        /// </summary>
        private void MoveByClassifications(IEnumerable<byte> classificationsToMove, ref int[] from, ref int countOfFromIndices, ref int[] to, ref int countOfToIndices)
        {
            if (CollectionUtilities.IsNullOrEmpty(classificationsToMove))
            {
                return;
            }

            // Grows to so it can take every entry of from at once, so the loops need no size
            // checks.
            if (countOfToIndices + countOfFromIndices > to.Length)
            {
                Array.Resize(ref to, countOfToIndices + countOfFromIndices);
            }

            var fromIndex = 0;
            var retainedFromIndex = 0;

            // Entries before the first one to move already sit in place, so this pass only
            // advances both positions until it finds and moves that entry.
            while (fromIndex < countOfFromIndices)
            {
                if (classificationsToMove.Contains(m_Classifications[from[fromIndex]]))
                {
                    to[countOfToIndices++] = from[fromIndex++];
                    break;
                }
                fromIndex++;
                retainedFromIndex++;
            }

            // From here, kept entries shift down to retainedFromIndex, which lags fromIndex by the
            // number moved so far.
            while (fromIndex < countOfFromIndices)
            {
                if (classificationsToMove.Contains(m_Classifications[from[fromIndex]]))
                {
                    to[countOfToIndices++] = from[fromIndex];
                }
                else
                {
                    from[retainedFromIndex++] = from[fromIndex];
                }
                fromIndex++;
            }

            // Entries of from past the new count are leftovers.
            countOfFromIndices = retainedFromIndex;
        }
    }
}
