/*
 * Spawns a wind icon sprite above a card and counts it in WindBlessingEffect.ActiveWindIcons. The
 * icon animates for 1.2 s, then removes itself and decrements the counter. It pops in, spins with
 * slowing speed, then shrinks and fades out.
 */
using UnityEngine;
using DiskCardGame;

namespace GALROVIA.WindsBlessing;

public static class WindBlessingWindIcon
{
    public static void Spawn(PlayableCard card)
    {
        if (card == null) return;

        Sprite iconSprite = WindBlessingAssets.LoadSprite("WindIcon.png");

        if (iconSprite == null)
        {
            Debug.Log("Missing WindIcon");
            return;
        }

        GameObject obj = new GameObject("WindBlessingIcon");

        obj.transform.position =
            card.transform.position + new Vector3(0f, 0.8f, 0f);

        obj.transform.rotation =
            Quaternion.Euler(90f, 0f, 0f);

        SpriteRenderer sr =
            obj.AddComponent<SpriteRenderer>();

        sr.sprite = iconSprite;
        sr.sortingOrder = 999;

        // Incremented only after the sprite has loaded; the matching decrement happens in
        // WindIconRotation.Update once the timer reaches the duration.
        WindBlessingEffect.ActiveWindIcons++;

        WindIconRotation rot =
            obj.AddComponent<WindIconRotation>();

        rot.StartAnimation();
    }
}

public class WindIconRotation : MonoBehaviour
{
    private float duration = 1.2f;
    private float timer = 0f;

    private float startSpeed = 720f;

    private Vector3 startScale =
        new Vector3(0.2f, 0.2f, 0.2f);

    private Vector3 normalScale =
        Vector3.one;

    private SpriteRenderer renderer;

    public void StartAnimation()
    {
        timer = 0f;

        renderer =
            GetComponent<SpriteRenderer>();

        transform.localScale =
            startScale;
    }

    private void Update()
    {
        timer += Time.deltaTime;

        // t is normalised progress from 0 to 1; for example, 0.6 s into the 1.2 s duration gives t
        // = 0.5.
        float t =
            Mathf.Clamp01(timer / duration);

        // scale pop-in
        if (t < 0.15f)
        {
            // Pop-in takes the first 15% (0.18 s), easing scale from 0.2 to 1 along a sine quarter
            // curve.
            float popT = t / 0.15f;

            transform.localScale =
                Vector3.Lerp(
                    startScale,
                    normalScale,
                    Mathf.Sin(popT * Mathf.PI * 0.5f)
                );
        }

        // rotation decay
        float rot =
            Mathf.Lerp(
                startSpeed,
                0f,
                Mathf.Pow(t, 2.5f)
            );

        // Spin speed in degrees per second falls from 720 to 0 as t^2.5; for example, at t = 0.5
        // it is about 720 × (1 − 0.177) ≈ 593.
        transform.Rotate(
            Vector3.forward,
            rot * Time.deltaTime
        );

        // fade + shrink near end
        if (t > 0.8f)
        {
            // The fade covers the last 20% (0.24 s): fadeT runs from 0 to 1 and takes both scale
            // and alpha from 1 down to 0.
            float fadeT =
                (t - 0.8f) / 0.2f;

            float scale =
                Mathf.Lerp(
                    1f,
                    0f,
                    fadeT
                );

            transform.localScale =
                new Vector3(
                    scale,
                    scale,
                    scale
                );

            if (renderer != null)
            {
                Color c =
                    renderer.color;

                c.a =
                    Mathf.Lerp(
                        1f,
                        0f,
                        fadeT
                    );

                renderer.color = c;
            }
        }

        // Checks the raw timer rather than the clamped t, so the decrement and destroy happen on
        // the first frame at or past 1.2 s.
        if (timer >= duration)
        {
            WindBlessingEffect.ActiveWindIcons--;
            Destroy(gameObject);
        }
    }
}
