/*
 * Test GUI that initializes recording with game id 10001 in Start, registers its own GameObject
 * for record callbacks and asks for a device-support check. It then offers three on-screen
 * buttons. The listener methods only log what they receive.
 */
using UnityEngine;
using WeRec;

public class WeRec_Android_Gui : MonoBehaviour,WeRecRecordListener,WeRecSupportListener
{

    // Use this for initialization
    void Start()
    {
        // Registration and the support check both hand over this GameObject, whose component
        // supplies the listener methods; 500L is passed as a delay.
        WeRecHelper.initialize(10001);
        WeRecHelper.Recorder.setOnWerecRecordListener(gameObject);
        WeRecHelper.isSupport(gameObject,500L);
    }


    public void onSupportDevice()
{
        Debug.Log("werec: ---- onSupportDevice -----");
}

public void onNonSupportDevice()
{
         Debug.Log("werec: ---- onNonSupportDevice -----");
}

public void onUnKnownDevice()
{
        Debug.Log("werec: ---- onUnKnownDevice -----");
}

public void onCheckFaild(string msg)
{
         Debug.Log("werec: ---- onCheckFaild ----- "+msg);
}

    // Update is called once per frame
    void Update()
    {

    }

    public void onStartRecording()
    {
        Debug.Log("werec: -------------- Gui onStartRecording ------------");
    }

    public void onStopRecording(WEREC_RECORD_STATE state)
    {
        Debug.Log("werec: -------------- Gui onStopRecording ------------"+state);
    }
    public void onFailedRecording()
    {
        Debug.Log("werec: -------------- Gui onFailedRecording ------------");
    }

    public void onSuccessRecording(string videoPath)
    {
        Debug.Log("werec: -------------- Gui onSuccessRecording ------------" + videoPath);
    }

    private void OnGUI()
    {
        // The buttons are 200x100 and stacked at y 50, 160 and 270, leaving 10-pixel gaps.
        if (GUI.Button(new Rect(50, 50, 200, 100), "start record"))
        {
            
            WeRecHelper.startRecording();
        }

        if (GUI.Button(new Rect(50, 160, 200, 100), "stop record"))
        {

           WeRecHelper.stopRecordingAndAutoPlay();
            
        }

        if (GUI.Button(new Rect(50, 270, 200, 100), "record state"))
        {

            // Each press of the state button also sets a 10000 ms minimum recording duration
            // before logging whether recording is active.
            WeRecHelper.setMinRecDuration(10000L);
            Debug.Log("werec: -------------- " + WeRecHelper.isRecording() + " ------------");
        }

    }

   

}
