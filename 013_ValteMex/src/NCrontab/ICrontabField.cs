namespace NCrontab
{
	/// <summary>
	/// A single field within a <see cref="CrontabSchedule"/>.
	/// </summary>

	public interface ICrontabField
	{
		/// <summary>
		/// Gets the first value of this field.
		/// </summary>
		int GetFirst();

		/// <summary>
		/// Gets the number the value after start.
		/// Does not overflow to lower order values.
		/// example for field of minute crontab line ". 1,3,6,8 . . . ." Next(2) will be 3, Next(3) will return 6, Next(9) will return 1
		/// </summary>
		/// <param name="start">The start.</param>
		int Next(int start);

		/// <summary>
		/// Determines whether value is present in the current field or not. For example Crontab line ". 2,7,13 . . ." in minute field will return true for values 2,7,13 and false otherwise.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>
		///   <c>true</c> if the specified value contains; otherwise, <c>false</c>.
		/// </returns>
		bool Contains(int value);
	}
}
