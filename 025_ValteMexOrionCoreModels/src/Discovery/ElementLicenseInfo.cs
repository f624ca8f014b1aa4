namespace ValteMex.Orion.Core.Models.Discovery
{
    using System;

    /// <summary>
    /// Represents license information about discovered elements
    /// </summary>
    public class ElementLicenseInfo
    {
        /// <summary>
        /// Gets name of elements
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets count of elements after import
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// Gets maximal count of elements defined by license
        /// </summary>
        public int MaxCount { get; private set; }

        /// <summary>
        /// Gets count of previously managed elements
        /// </summary>
        public int ManagedCount { get; private set; }

        /// <summary>
        /// Gets information about how many elements are over license
        /// </summary>
        public int ExceededBy
        {
            get
            {
                // Counts that are within the limit report zero, never a negative number; for
                // example Count 120 and MaxCount 100 give 20.
                if (this.Count > this.MaxCount)
                {
                    return this.Count - this.MaxCount;
                }

                return 0;
            }
        }

        /// <summary>
        /// Gets information about how many already monitored elements remain the limit
        /// </summary>
        public int ExceededByAlready
        {
            get
            {
                // Same rule as ExceededBy but applied to elements managed before the import, so it
                // shows how far over the limit things already were.
                if (this.ManagedCount > this.MaxCount)
                {
                    return this.ManagedCount - this.MaxCount;
                }

                return 0;
            }
        }

        /// <summary>
        /// Creates an instance of the ElementLicenseInfo class
        /// </summary>
        /// <param name="name">Name of element</param>
        /// <param name="managedCount">count of previously managed elements</param>
        /// <param name="countAfterImport">count of elements after import</param>
        /// <param name="maxCount">maximal count of elements defined by license</param>
        public ElementLicenseInfo(string name, int managedCount, int countAfterImport, int maxCount)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            // Null and empty names are rejected separately, so each case throws its own exception
            // type.
            if (name == string.Empty)
            {
                throw new ArgumentException("name is empty");
            }

            // Zero is allowed for every count; a MaxCount of zero makes every element count as
            // over the limit.
            if (managedCount < 0)
            {
                throw new ArgumentException("managed count is less than zero");
            }

            if (countAfterImport < 0)
            {
                throw new ArgumentException("count is less than zero");
            }

            if (maxCount < 0)
            {
                throw new ArgumentException("maximal count is less than zero");
            }

            this.Name = name;
            this.ManagedCount = managedCount;
            this.Count = countAfterImport;
            this.MaxCount = maxCount;
        }
    }
}
