/*
 * Scene component that holds the current user, the DynamoDB access object and store and play-mode
 * settings. It is reached through a cached static lookup.
 */
using UnityEngine;

public class DB : MonoBehaviour
{
    static DB instance;

    public static DB Instance
    {
        get
        {
            // The scene is searched only while no instance is cached; when no DB exists the result
            // is null.
            if (instance == null)
                instance = FindObjectOfType<DB>();

            return instance;
        }
    }

    public UserInfo USER = new UserInfo();
    public AWSDynamoDB AWSDDB = new AWSDynamoDB();

    public int CurrentStore = (int)DEVICESTORE.GOOGLE;
    public PLAYMODE MyPlayMode;
}
