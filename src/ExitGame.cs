/*
 * Handles the exit prompt: Yes quits the application, No removes the prompt, and ShowMoreGame
 * opens the more-games view and then removes the prompt.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{
    void Start()
    {
   
    }


    public void Yes()
    {
        Application.Quit();

        Debug.Log("Application.Quit ();");

    }

    public void No()
    {

        Destroy(gameObject);

    }
    public void ShowMoreGame()
    {

        MoreGamesManager.GetInstance().Show();
        Destroy(gameObject);
    }



}
