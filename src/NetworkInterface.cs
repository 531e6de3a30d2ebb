using System.Collections;
using UnityEngine;

/// <summary>
/// Runs a connection test at most once every delayBetweenConnexion seconds and publishes the result
/// in the static status.
/// </summary>
public class NetworkInterface : MonoBehaviour
{
    /// <summary>
    /// The next connection test won't occur until this time has elapsed.
    /// </summary>
    private const float delayBetweenConnexion = 60F;

    /// <summary>
    /// Used to test the internet connection.
    /// </summary>
    private WWW www;

    /// <summary>
    /// Current status of the connection.<br/>
    /// Use this to use the local data if the network is not reachable.
    /// </summary>
    public static STATUS status;

    /// <summary>
    /// The next connection test won't occur until this time.
    /// </summary>
    public float delay;

    #region Singleton
    public static NetworkInterface instance = null;

    private void Awake()
    {
        // The last instance to wake replaces the reference, so a second copy is reported but still
        // wins.
        if (instance != null) Debug.LogError("Not a null singleton!");
        instance = this;
    }
    #endregion

    /// <summary>
    /// Tests the internet connection only if the previous test is old enough.
    /// </summary>
    public void CheckConnectionIfNeeded()
    {
        // If the previous test is old enough
        if (delay < Time.time)
        {
            // The next connection test won't occur until this time
            delay = Time.time + delayBetweenConnexion;
            // Start a test
            StartCoroutine(CheckConnection());
        }
    }

    /// <summary>
    /// Tests the internet connection.<br/>
    /// Its result can be read in <see cref="status"/>.
    /// </summary>
    private IEnumerator CheckConnection()
    {
        // Callers see WAITING for the whole time the request is in flight, not only before the
        // first test.
        status = STATUS.WAITING;

        www = new WWW("http://www.google.com");
        yield return www;

        // Any error string, including a failed HTTP response, is treated as no connection.
        if (www.error != null)
        {
            // No connection
            status = NetworkInterface.STATUS.NOT_CONNECTED;
            Debug.Log("No internet connection detected\n" + www.error);
        }
        else
        {
            // Connection successful
            status = STATUS.CONNECTED;
        }
        // Reset again on completion, so the 60-second wait counts from the end of a slow request,
        // not its start.
        delay = Time.time + delayBetweenConnexion;
    }

    /// <summary>
    /// Represents a status of the connection.<br/>
    /// Use this to use the local data if the network is not reachable.
    /// </summary>
    public enum STATUS
    {
        /// <summary>
        /// No connection test has been done yet
        /// </summary>
        WAITING,

        /// <summary>
        /// No connection detected
        /// </summary>
        NOT_CONNECTED,

        /// <summary>
        /// Connection is OK
        /// </summary>
        CONNECTED,
    }
}
