namespace ObmeRex
{
    /// <summary>
    /// One failed check of a SAP import field: the value, the column name and the message.
    /// </summary>
    public class SapValidationError
    {
        public string Field { get; set; }

        public string FieldName { get; set; }

        public string Message { get; set; }
    }
}
