namespace WeRec
{
    /// <summary>
    /// How a stop ended: too early (RECORD_LIMIT) or stopped (RECORD_SUCCESS).
    /// </summary>
    public enum WEREC_RECORD_STATE
    {
        RECORD_LIMIT,
        RECORD_SUCCESS
    }
}
