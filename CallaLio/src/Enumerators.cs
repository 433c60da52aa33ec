namespace CallaLio
{
	/// <summary>     
	///     Return what it is like execute batch or not.
	///         BATCH=0
	///         Nonbatch=1;
	/// </summary>
    public enum ExecutionType
	{
		/// <summary>
		///     Return the value as batch statement
		/// </summary>
		BATCH,

		/// <summary>
		///     Return the value is not as batch statement
		/// </summary>
		NONBATCH
	}

	/// <summary>     
	///     Return what it is if it is a text statement or stored procedure.
	///         SP=0  -- Stored Procedure
	///         TEXT=1; -- SQL TEXT
	/// </summary>
    public enum MatchCommandType
	{
		/// <summary>
		///     return a stored procedure
		/// </summary>
		SP,

		/// <summary>
		///     return a SQL text Statement.
		/// </summary>
		TEXT
	}
}
