namespace WeRec
{
    /// <summary>
    /// Told by the recorder when a recording starts, stops, succeeds or fails.
    /// </summary>
    public interface WeRecRecordListener
    {
        void onStartRecording();

        void onStopRecording(WEREC_RECORD_STATE state);

        void onSuccessRecording(string videoPath);

        void onFailedRecording();
    }
}
