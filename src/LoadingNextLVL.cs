/*
 * Animates a loading screen using unscaled time, so it keeps moving even when Time.timeScale is
 * zero. A material's texture scrolls vertically, and each object in TreshGO, indexed in parallel
 * with the four float arrays, waits a random delay, rises while spinning, and is re-randomized
 * below the screen once past the top.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingNextLVL : MonoBehaviour
{
    public Material moveLoadingFon;
    /// <summary>
    /// Accumulated texture offset, which only decreases.
    /// </summary>
    float move;
    public float speed = 1f;
    public float[] TimerTresh;
    public float[] TimeStartTresh;
    public float[] SpeedTresh;
    public float[] RotateTresh;

    public GameObject[] TreshGO;
    public Sprite[] Tresh;

    void Start()
    {
        for (int i = 0; i < TreshGO.Length; i++)
        {
            UpdateTrash(i);
        }
    }

    void Update()
    {

        move -= Time.unscaledDeltaTime * speed;
        moveLoadingFon.mainTextureOffset = new Vector2(0, move);

        for (int i = 0; i < TreshGO.Length; i++)
        {
            // Waiting phase; movement starts once the timer reaches this object's random delay.
            if (TimerTresh[i] < TimeStartTresh[i])
            {
                TimerTresh[i] += Time.unscaledDeltaTime;
            }
            else
            {

                float Pos_y = TreshGO[i].GetComponent<RectTransform>().anchoredPosition.y + SpeedTresh[i] * Time.unscaledDeltaTime;

                TreshGO[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(TreshGO[i].GetComponent<RectTransform>().anchoredPosition.x, Pos_y);

                TreshGO[i].transform.Rotate(Vector3.back * RotateTresh[i] * Time.unscaledDeltaTime);

                // Past y 200, the object is reset.
                if (Pos_y > 200)
                {
                    UpdateTrash(i);
                }
            }

        }

    }




    void UpdateTrash(int number)
    {
        // With Screen.height 1080, the object restarts at y -1280.
        TreshGO[number].GetComponent<RectTransform>().anchoredPosition = new Vector2(TreshGO[number].GetComponent<RectTransform>().anchoredPosition.x, -Screen.height - 200);

        TimeStartTresh[number] = Random.Range(1f, 5f);
        SpeedTresh[number] = Random.Range(200f, 500f);
        TreshGO[number].GetComponent<Image>().sprite = Tresh[Random.Range(0, Tresh.Length)];
        // Resizes the image to the new sprite's pixel size.
        TreshGO[number].GetComponent<Image>().SetNativeSize();
        RotateTresh[number] = Random.Range(-180f, 180f);
        TimerTresh[number] = 0;
    }


}
