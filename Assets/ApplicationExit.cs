/*
 * Quits the application while ExitKeyCode is held, if IsInputExit is set; the static Quit is also
 * called by other scripts.
 */
using UnityEngine;

public class ApplicationExit : MonoBehaviour
{
    public KeyCode ExitKeyCode = KeyCode.Escape;
    public bool IsInputExit = true;

    void Start()
    {
    }

    void Update()
    {
        //从键盘输入退出
        if (IsInputExit && Input.GetKey(ExitKeyCode))
        {
            Quit();
        }
    }

    public static void Quit()
    {
        Application.Quit();
    }
}
