namespace NationalInstruments.Web.ServerConfiguration.Utility
{
    /// <summary>
    /// Struct for index label pair
    /// </summary>
    public struct IndexLabelPair : System.IEquatable<IndexLabelPair>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IndexLabelPair" /> struct.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="label">The label.</param>
        public IndexLabelPair(int index, string label)
        {
            this.Index = index;
            this.Label = label;
        }

        /// <summary>
        /// Gets the index.
        /// </summary>
        public int Index { get; }

        /// <summary>
        /// Gets the label.
        /// </summary>
        public string Label { get; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // For example, (3, "Ports") gives "3: Ports", and a null Label gives "3: ".
            return string.Format("{0}: {1}", this.Index, this.Label);
        }

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // A null or non-IndexLabelPair argument fails the pattern and falls through to false.
            if (obj is IndexLabelPair pair)
            {
                return this.Equals(pair);
            }

            return false;
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the other parameter; otherwise, false.
        /// </returns>
        public bool Equals(IndexLabelPair other)
        {
            // Labels are compared ordinally and case-sensitively. Two null labels count as equal.
            return this.Index == other.Index && this.Label == other.Label;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash must use exactly the fields that Equals compares, or equal pairs could land
            // in different buckets.
            var hashCode = 529384352;
            // The multiplications are expected to overflow and wrap around. The fields are mixed
            // in order, so (1, "A") and (2, "A") get different hashes.
            hashCode = (hashCode * -1521134295) + this.Index.GetHashCode();
            // Hashing a null Label yields 0 instead of throwing, so default(IndexLabelPair) can
            // still be used as a dictionary key.
            hashCode = (hashCode * -1521134295) + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this.Label);
            return hashCode;
        }

        /// <summary>
        /// Implements the equality operator.
        /// </summary>
        /// <param name="left">The left side <see cref="IndexLabelPair" />.</param>
        /// <param name="right">The right side <see cref="IndexLabelPair" />.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator ==(IndexLabelPair left, IndexLabelPair right)
        {
            return left.Equals(right);
        }

        /// <summary>
        /// Implements the inequality operator.
        /// </summary>
        /// <param name="left">The left side <see cref="IndexLabelPair" />.</param>
        /// <param name="right">The right side <see cref="IndexLabelPair" />.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator !=(IndexLabelPair left, IndexLabelPair right)
        {
            // Defining this through == keeps the two operators from ever disagreeing.
            return !(left == right);
        }
    }
}
