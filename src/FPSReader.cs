/*
 * Keeps one persistent instance that smooths the frame time every frame and samples the smoothed
 * rate once a second into a ten-slot buffer. After ten samples it logs which five-frame band the
 * rounded average falls in. Update writes the shared fps field, a coroutine that restarts itself
 * reads it, and GetRange only turns the average into a log line.
 */
using System.Collections;
using UnityEngine;

public class FPSReader : MonoBehaviour
{
    private float deltaTime = 0.0f;
    /// <summary>
    /// The first instance to wake claims this, and later copies destroy their own GameObject.
    /// </summary>
    private static FPSReader _Instance;
    private float[] FPSec;
    private float fps;
    private int AvgFPS;
    private float TotFps;
    /// <summary>
    /// 1-based number of the next sample; 11 means all ten slots are filled and due for averaging.
    /// </summary>
    private int SecCount = 1;

    void Awake()
    {
        if (!_Instance)
        {
            _Instance = this;
        }
        else
        {
            Debug.Log(gameObject);
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        FPSec = new float[10];
        StartCoroutine(FPSsec());
    }

    void Update()
    {
        // Moving average that keeps 90% of the old value: at 0.02 s (50 fps), one 0.03 s frame
        // only moves it to 0.021 s.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        fps = 1.0f / deltaTime;
    }

    IEnumerator FPSsec()
    {
        // This is true only after the previous pass wrote slot 9 and raised SecCount to 11, so the
        // average always covers ten samples.
        if(SecCount > 10)
        {
            for(int a = 0; a < 10; a++)
            {
                TotFps += FPSec[a];
            }
            // For example, samples summing to 573 give 57.3, which rounds to 57 and is logged as
            // the 56-60 band.
            AvgFPS = Mathf.RoundToInt(TotFps / 10);
            SecCount = 1;
            GetRange(AvgFPS);
            // Cleared here so the next average does not include this total.
            TotFps = 0;
        }
        yield return new WaitForSeconds(1);
        // Only the slot at SecCount-1 is written.
        for(int a=0; a<10; a++)
        {
            if(a == SecCount-1)
            {
                FPSec[a] = Mathf.Round(fps);
            }
        }
        SecCount++;
        StartCoroutine(FPSsec());
    }

    /// <summary>
    /// The bands are inclusive integer ranges, and the caller passes a rounded int, so no value
    /// falls between them; zero or below reaches the last branch.
    /// </summary>
    void GetRange(float FPS)
    {
        if(FPS >= 1 && FPS <= 5)
        {
            Debug.Log("FPS (1-5)");

        }
        else if(FPS >= 6 && FPS <= 10)
        {
            Debug.Log("FPS (6-10)");

        }
        else if (FPS >= 11 && FPS <= 15)
        {
            Debug.Log("FPS (11-15)");

        }
        else if (FPS >= 16 && FPS <= 20)
        {
            Debug.Log("FPS (16-20)");

        }
        else if (FPS >= 21 && FPS <= 25)
        {
            Debug.Log("FPS (21-25)");

        }
        else if (FPS >= 26 && FPS <= 30)
        {
            Debug.Log("FPS (26-30)");

        }
        else if (FPS >= 31 && FPS <= 35)
        {
            Debug.Log("FPS (31-35)");

        }
        else if (FPS >= 36 && FPS <= 40)
        {
            Debug.Log("FPS (36-40)");

        }
        else if (FPS >= 41 && FPS <= 45)
        {
            Debug.Log("FPS (41-45)");

        }
        else if (FPS >= 46 && FPS <= 50)
        {
            Debug.Log("FPS (46-50)");

        }
        else if (FPS >= 51 && FPS <= 55)
        {
            Debug.Log("FPS (51-55)");

        }
        else if (FPS >= 56 && FPS <= 60)
        {
            Debug.Log("FPS (56-60)");

        }
        else if (FPS >= 61 && FPS <= 65)
        {
            Debug.Log("FPS (61-65)");

        }
        else if (FPS >= 66 && FPS <= 70)
        {
            Debug.Log("FPS (66-70)");

        }
        else if (FPS >= 71 && FPS <= 75)
        {
            Debug.Log("FPS (71-75)");

        }
        else if (FPS >= 76 && FPS <= 80)
        {
            Debug.Log("FPS (76-80)");

        }
        else if (FPS >= 81 && FPS <= 85)
        {
            Debug.Log("FPS (81-85)");

        }
        else if (FPS >= 86 && FPS <= 90)
        {
            Debug.Log("FPS (86-90)");

        }
        else if (FPS >= 91 && FPS <= 95)
        {
            Debug.Log("FPS (91-95)");

        }
        else if (FPS >= 96 && FPS <= 100)
        {
            Debug.Log("FPS (96-100)");

        }
        else if (FPS > 100)
        {
            Debug.Log("FPS (100>>)");

        }
        else
        {
            Debug.Log("Garbage Values");
        }
    }
}
