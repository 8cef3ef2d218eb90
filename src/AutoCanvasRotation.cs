/*
 * Rotates this object about its local y axis with iTween, either to the main camera's current
 * heading, back to the heading it had at Start, or in 50-degree steps left or right, and plays
 * audioClip1 at a random pitch for each action. targetRotation.y holds the heading last requested,
 * so steps build on that value rather than on the angle reached mid-tween. sendRecenter does not
 * rotate anything itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoCanvasRotation : MonoBehaviour
{
    public GameObject MainCamera;
    public GameObject CardBoardObject;
    /// <summary>
    /// Only y is kept in step with requests; for example, from 0, two left steps store -50 and then
    /// -100.
    /// </summary>
    private Vector3 targetRotation;
    private float currentRotation;
    private Vector3 startRotation;

    //recenter時のSE
    public AudioClip audioClip1;
    private AudioSource audioSource;

    // Use this for initialization
    void Start()
    {
        targetRotation.y = transform.eulerAngles.y;
        startRotation.y = targetRotation.y;
    }

    private void rotateCanvas()
    {
        // Copies all three camera angles, so x and z of targetRotation change here as well, though
        // only y drives the tween.
        targetRotation = MainCamera.transform.eulerAngles;
        currentRotation = targetRotation.y;
        iTween.RotateTo(gameObject, iTween.Hash("y", currentRotation, "islocal", true));

        //SEのための設定としての記述
        audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = audioClip1;
        audioSource.volume = 1.0f;
        // Pitch is drawn anew on each play, from 0.2 to 3.0 here and from 0.5 to 2.0 for the left
        // and right steps.
        audioSource.pitch = Random.Range(0.2f, 3.0f);
        audioSource.Play();
    }

    public void sendRecenter()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = audioClip1;
        audioSource.volume = 1.0f;
        audioSource.pitch = Random.Range(0.2f, 3.0f);
        audioSource.Play();
        // SendMessage calls a method named Recenter on components of CardBoardObject.
        CardBoardObject.SendMessage("Recenter");
    }

    public void recenterCanvas()
    {
        //スタートポジションに戻してやる。
        targetRotation.y = startRotation.y;
        iTween.RotateTo(gameObject, iTween.Hash("y", startRotation.y, "islocal", true));
        audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = audioClip1;
        audioSource.volume = 1.0f;
        audioSource.pitch = Random.Range(0.2f, 3.0f);
        audioSource.Play();
    }

    ////下のUIのボタンをクリックすると、自分の位置が左に50度に動く
    public void leftRotateCanvas()
    {
        iTween.RotateTo(gameObject, iTween.Hash("y", targetRotation.y - 50.0f, "islocal", true));
        // Stored after the tween is started with the same value, so the next step starts from this
        // target.
        targetRotation.y = targetRotation.y - 50.0f;
        audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = audioClip1;
        audioSource.volume = 1.0f;
        audioSource.pitch = Random.Range(0.5f, 2.0f);
        audioSource.Play();
    }
    ////下のUIのボタンをクリックすると、自分の位置が右に50度に動く
    public void rightRotateCanvas()
    {
        iTween.RotateTo(gameObject, iTween.Hash("y", targetRotation.y + 50.0f, "islocal", true));
        targetRotation.y = targetRotation.y + 50.0f;
        audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = audioClip1;
        audioSource.volume = 1.0f;
        audioSource.pitch = Random.Range(0.5f, 2.0f);
        audioSource.Play();
    }



    // Update is called once per frame
    void Update()
    {
    }
}
