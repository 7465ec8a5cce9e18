namespace structure
{
	/// <summary>
	/// One fault found by RockSupportValidator: the element (by its model object id), the grid
	/// property that holds the faulty value, and extra text for the message.
	/// </summary>
	public class RockSupportValidationError
	{
		public RockSupportValidationError(long objectId, ErrorCodeType errorCode, string propertyName, string additionalInfo)
		{
			ObjectId = objectId;
			ErrorCode = errorCode;
			PropertyName = propertyName;
			AdditionalInfo = additionalInfo;
		}

		public long ObjectId { get; private set; }

		public ErrorCodeType ErrorCode { get; private set; }

		public string PropertyName { get; private set; }

		public string AdditionalInfo { get; private set; }
	}
}
