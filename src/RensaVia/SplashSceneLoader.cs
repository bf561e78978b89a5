/*
 * Runs the splash-to-game transition. LoadGame starts an additive load of the game scene with
 * activation held back, shrinks the logo, fades a colour overlay, and then lets the scene
 * activate. The full path also fills a progress bar, moves the splash scene's root objects (except
 * this object's parent) into the game scene, makes that scene active, fades the splash group and
 * unloads the splash scene. Without a splash canvas group, a shorter path waits for loading before
 * it animates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace RensaVia
{
    /// <summary>
    /// LogoRenderer reads this required Image, so the logo is always this object's own Image.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class SplashSceneLoader : MonoBehaviour
    {
        public Image colorScreen;
        public CanvasGroup gameSplashImage;
        public Image progressBar;
        public GameObject progressBG;

        Image _logoRenderer;
        Image LogoRenderer
        {
            get
            {
                if (_logoRenderer == null)
                    _logoRenderer = GetComponent<Image>();

                return _logoRenderer;
            }
        }

        void OnEnable()
        {
            // The music source and the global listener both take the saved level, or 0.8 when none
            // is stored, and an AudioSource must also be on this object.
            GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MUSIC_LEVEL", 0.8f);
            AudioListener.volume = PlayerPrefs.GetFloat("MUSIC_LEVEL", 0.8f);
        }

        public void LoadGame()
        {
            // The shorter routine never touches gameSplashImage, progressBar or progressBG.
            if (gameSplashImage == null)
            {
                StartCoroutine(EmpthyLoadRoutine());
                return;
            }

            StartCoroutine(GameLoadRoutine());
        }

        IEnumerator GameLoadRoutine()
        {
            float GameTitleDuration = 0f;
            float FixedLerpValue = 0f;

            AsyncOperation op = SceneManager.LoadSceneAsync((int)eSceneIndex.GAME, LoadSceneMode.Additive);
            // While activation is held, Unity stops progress at 0.9 until it is released below.
            op.allowSceneActivation = false;



            yield return new WaitForSeconds(0.6f);
            gameSplashImage.gameObject.SetActive(true);

            LogoRenderer.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
            yield return new WaitForSeconds(0.1f);

            // Each step adds 0.1 and lerps from the current scale, so the shrink compounds, and
            // once the weight reaches 1 Lerp clamps and the scale lands at zero.
            while (FixedLerpValue <= 1f)
            {
                FixedLerpValue += 0.1f;
                LogoRenderer.transform.localScale = Vector3.Lerp(LogoRenderer.transform.localScale, Vector3.zero, FixedLerpValue);
                yield return new WaitForFixedUpdate();
            }

            // Alpha drops by 0.1 per fixed step, about ten steps from opaque, and may end slightly
            // below zero.
            while (colorScreen.color.a > 0f)
            {
                colorScreen.color = new Color(colorScreen.color.r, colorScreen.color.g, colorScreen.color.b, colorScreen.color.a - 0.1f);
                yield return new WaitForFixedUpdate();
            }

            GameTitleDuration = Time.timeSinceLevelLoad;
            // Progress is copied straight to the fill, so the bar stops near 0.9 before it is set
            // full.
            while (op.progress < 0.9f)
            {
                progressBar.fillAmount = op.progress;
                yield return null;
            }

            progressBar.fillAmount = 1f;
            op.allowSceneActivation = true;

            // The eSceneIndex.GAME value is used as a position among loaded scenes, which holds
            // only while the scenes are loaded in that order.
            while (SceneManager.GetSceneAt((int)eSceneIndex.GAME).isLoaded == false)
            {
                yield return null;
            }

            // Root objects of the still-active splash scene are carried into the game scene so
            // they survive the unload, except this object's parent, which stays to finish the
            // fade. This object needs a parent.
            GameObject[] trashObjects = SceneManager.GetActiveScene().GetRootGameObjects();
            for (int i = 0; i < trashObjects.Length; i++)
            {
                if (trashObjects[i] != gameObject.transform.parent.gameObject)
                {
                    SceneManager.MoveGameObjectToScene(trashObjects[i], SceneManager.GetSceneAt((int)eSceneIndex.GAME));
                }
            }

            SceneManager.SetActiveScene(SceneManager.GetSceneAt((int)eSceneIndex.GAME));

            // At 0.05 per fixed step, the splash group takes about twenty steps to fade.
            while (gameSplashImage.alpha > 0f)
            {
                gameSplashImage.alpha -= 0.05f;
                yield return new WaitForFixedUpdate();
            }

            yield return new WaitForFixedUpdate();
            // The bar and its background are removed before the splash scene, together with this
            // object and its parent, is unloaded.
            Destroy(progressBG);
            Destroy(progressBar.gameObject);

            SceneManager.UnloadSceneAsync((int)eSceneIndex.SPLASH);
        }

        IEnumerator EmpthyLoadRoutine()
        {
            float FixedLerpValue = 0f;
            AsyncOperation op = SceneManager.LoadSceneAsync((int)eSceneIndex.GAME, LoadSceneMode.Additive);
            // A null operation, such as for an invalid build index, ends the routine with nothing
            // animated.
            if (op == null)
                yield break;

            op.allowSceneActivation = false;
            // Here loading reaches 0.9 before the logo animates, unlike the full path.
            while (op.progress < 0.9f)
            {
                Debug.Log(op.progress);
                yield return null;
            }

            while (FixedLerpValue <= 1f)
            {
                FixedLerpValue += 0.1f;
                LogoRenderer.transform.localScale = Vector3.Lerp(LogoRenderer.transform.localScale, Vector3.zero, FixedLerpValue);
                yield return new WaitForFixedUpdate();
            }

            // Activation is released after the logo shrinks but before the overlay fade of 0.06
            // per step, which takes about seventeen steps. This path never moves objects or
            // unloads the splash scene.
            op.allowSceneActivation = true;

            while (colorScreen.color.a > 0f)
            {
                colorScreen.color = new Color(colorScreen.color.r, colorScreen.color.g, colorScreen.color.b, colorScreen.color.a - 0.06f);
                yield return new WaitForFixedUpdate();
            }

            yield return new WaitForFixedUpdate();
        }

    }
}
