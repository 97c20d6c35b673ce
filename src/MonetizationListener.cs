using UnityEngine;

/// <summary>
/// The Unity listener MonoBehaviour needed for recieving messages from native code. 
/// </summary>
public class MonetizationListener : MonoBehaviour
{

    /// <summary>
    /// PurchaseReceived event occurs, when a message from native code about in-app purchase is recieved.
    /// </summary>
    public static event System.EventHandler<PurchaseEventArgs> PurchaseReceived;

    /// <summary>
    /// LogReceived event occurs, when a message from lib with some debug info is recieved.
    /// </summary>
    public static event System.EventHandler<LogEventArgs> LogReceived;

    /// <summary>
    /// Holds the first listener to wake. Static, so it outlives scene loads, and every later Awake
    /// sees it as taken.
    /// </summary>
    private static MonetizationListener instance;

    /// <summary>
    /// On Awake creates or destroys unique object. 
    /// </summary>
    public void Awake()
    {

        if (instance == null)
        {
            // Native code addresses messages by GameObject name, so the object takes the type name
            // "MonetizationListener" to be reachable.
            gameObject.name = GetType().ToString();
            // Keeps the receiver alive across scene loads so native callbacks always find a
            // target.
            DontDestroyOnLoad(this);
            instance = this;
        }
        else
        {
            Debug.LogWarning("There is already one instance of the MonetizationListener in the scene.");
            // Removes the whole duplicate GameObject, not just this component. The duplicate was
            // never renamed, so messages keep reaching the first instance.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// A message from native code (message with in-app result).
    /// </summary>
    /// <param name="message">Message.</param>
    public void onPurchaseEventReceive(string message)
    {
        this.OnPurchaseReceive(Base64Converter.GetPurchaseEventArgsFromString(message));
    }

    /// <summary>
    /// A message from lib with some debug info.
    /// </summary>
    /// <param name="message">Message.</param>
    public void LogMessage(string message)
    {
        // Only the exact empty string is replaced; null passes through unchanged.
        if (message == string.Empty)
        {
            message = "Message is empty";
        }

        this.OnLogReceived(new LogEventArgs(message));
    }

    /// <summary>
    /// Invokes PurchaseReceived event.
    /// </summary>
    /// <param name="e">E.</param>
    protected virtual void OnPurchaseReceive(PurchaseEventArgs e)
    {
        UnityEngine.Debug.Log("UnityListener:PurchaseRecieved - Code:" + e.Code + " PaymentMethod:" + e.PaymentMethod + " MetaInfo:" + e.MetaInfo);
        // With no subscribers the result is only logged. Handlers are static, so they stay
        // attached across instances.
        if (PurchaseReceived != null)
            PurchaseReceived(this, e);
    }

    /// <summary>
    /// Invokes LogReceived event.
    /// </summary>
    /// <param name="e">E.</param>
    protected virtual void OnLogReceived(LogEventArgs e)
    {
        UnityEngine.Debug.Log("UnityListener:LogRecieved - " + e.Message);
        if (LogReceived != null)
            LogReceived(this, e);
    }
}
