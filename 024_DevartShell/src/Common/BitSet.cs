using System.Collections.Generic;

namespace Devart.Shell.Common
{
    /// <summary>
    /// A set of up to 128 flags that splits into its single ones. Sets compare by their bits; a
    /// null set counts as the empty one. A combination made with | or &amp; is created by the left
    /// operand, so combining two kinds of a subclass gives that subclass.
    /// </summary>
    public abstract class BitSet
    {
        private readonly ulong low;
        private readonly ulong high;

        protected BitSet(ulong low, ulong high)
        {
            this.low = low;
            this.high = high;
        }

        /// <summary>
        /// Flags 0 to 63.
        /// </summary>
        protected ulong Low => low;

        /// <summary>
        /// Flags 64 to 127.
        /// </summary>
        protected ulong High => high;

        public bool IsEmpty => low == 0 && high == 0;

        /// <summary>
        /// True when every flag of the given (non-empty) set is one of this set's.
        /// </summary>
        public bool Contains(BitSet set)
        {
            return !IsNullOrEmpty(set) && (low & set.low) == set.low && (high & set.high) == set.high;
        }

        /// <summary>
        /// The single flags the set is made of.
        /// </summary>
        public abstract IEnumerable<BitSet> Split();

        /// <summary>
        /// A set of this kind with the given flags.
        /// </summary>
        protected abstract BitSet Create(ulong low, ulong high);

        private static bool IsNullOrEmpty(BitSet set)
        {
            return (object)set == null || set.IsEmpty;
        }

        public static BitSet operator |(BitSet left, BitSet right)
        {
            if ((object)left == null)
            {
                return right;
            }
            if ((object)right == null)
            {
                return left;
            }
            return left.Create(left.low | right.low, left.high | right.high);
        }

        public static BitSet operator &(BitSet left, BitSet right)
        {
            if ((object)left == null)
            {
                return (object)right == null ? null : right.Create(0, 0);
            }
            if ((object)right == null)
            {
                return left.Create(0, 0);
            }
            return left.Create(left.low & right.low, left.high & right.high);
        }

        public static bool operator ==(BitSet left, BitSet right)
        {
            if (IsNullOrEmpty(left))
            {
                return IsNullOrEmpty(right);
            }
            return (object)right != null && left.low == right.low && left.high == right.high;
        }

        public static bool operator !=(BitSet left, BitSet right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Compares the set's flags with the bits of a number (0 for the empty set).
        /// </summary>
        public static bool operator ==(BitSet left, int right)
        {
            return (object)left == null ? right == 0 : left.high == 0 && left.low == unchecked((ulong)right);
        }

        public static bool operator !=(BitSet left, int right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return obj is BitSet other && other.low == low && other.high == high;
        }

        public override int GetHashCode()
        {
            return low.GetHashCode() ^ (high.GetHashCode() * 31);
        }
    }
}
