/*
 * Fades a black overlay out and back in, then loads StartMenu once. Alpha starts at 1.
 * CheckAppeared lowers it by Step per second until it reaches 0, then CheckDisappeared raises it
 * until it reaches 1. CheckLoadLevel fires after both phases are done.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SplashScreenBrain : MonoBehaviour
{
    public Image SplashImage;

    public float Step;

    void Start()
    {
        Appeared = false;
        Disappeared = false;
        LoadingStartMenu = false;
        SplashImage.color = new Color(0f, 0f, 0f, 1f);
        Alpha = 1;
    }

    private float Alpha { get; set; }

    private bool Appeared { get; set; }

    private bool Disappeared { get; set; }

    private bool LoadingStartMenu { get; set; }

    void Update()
    {
        CheckAppeared();
        CheckDisappeared();
        CheckLoadLevel();
    }

    private void CheckLoadLevel()
    {
        // The LoadingStartMenu guard stops later frames from requesting the load again before the
        // scene changes.
        if (Appeared && Disappeared && !LoadingStartMenu)
        {
            LoadingStartMenu = true;
            Application.LoadLevel("StartMenu");
        }
    }

    private void CheckDisappeared()
    {
        if (Appeared && !Disappeared && Alpha < 1f)
        {
            // With Step 0.5, each fade takes about two seconds.
            Alpha = Alpha + Step * Time.deltaTime;
            // Alpha is rounded to three decimals before being applied. Alpha itself keeps its full
            // value for the threshold checks.
            SplashImage.color = new Color(0f, 0f, 0f, Convert.ToSingle(System.Math.Round(Alpha, 3)));
            Disappeared = Alpha >= 1f;
        }
    }

    private void CheckAppeared()
    {
        if (!Appeared && Alpha > 0)
        {
            Alpha = Alpha - Step * Time.deltaTime;
            SplashImage.color = new Color(0f, 0f, 0f, Convert.ToSingle(System.Math.Round(Alpha, 3)));
            // Alpha can overshoot below 0, and the next phase simply climbs from wherever it
            // stopped.
            Appeared = Alpha <= 0f;
        }
    }
}
