/*
 * Builds a shareable result image when a completed game ends. A coroutine activates a dedicated
 * canvas and fills in the background, mode, score and current ball. It then renders the disabled
 * sharing camera once into its target texture and copies the pixels into a Texture2D.
 * ShareScreenshot logs an analytics event and hands that texture to the native share sheet with
 * the score put into the message. The texture is destroyed when the next game starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;
using FMod;

namespace WellaZo
{
    /// <summary>
    /// A general utility to share a game screenshot.
    /// </summary>
    public class ScreenshotSharer : MonoBehaviour
    {
        [SerializeField] private Camera sharingCamera;
        [SerializeField] private GameObject sharingCanvas;
        [SerializeField] private Text shareText;
        [SerializeField] private Image ballImage;
        [SerializeField] private Text modeText;

        /// <summary>
        /// Created on each capture and destroyed at the next game start; null means there is
        /// nothing to share.
        /// </summary>
        private Texture2D capturedScreenshot;

        public Texture2D CapturedScreenshot {
            get {
                return capturedScreenshot;
            }

            private set {
                capturedScreenshot = value;
            }
        }

        [Header("Sharing Config")]
        [Tooltip("Any instances of [score] will be replaced by the actual score achieved in the last game")]
        [TextArea(3, 3)]
        public string shareMessage = "Awesome! I've just scored [score] in Bouncy Basket! #BouncyBasket";

        [Tooltip("File name to save the screenshot in the device storage")]
        public string screenshotFilename = "BouncyBasketScreenshot.png";

        [Space]
        [SerializeField] private List<GameObject> backgrounds = new List<GameObject>();

        private void Start ()
        {
            // Disabled so the camera draws only on the explicit Render call during capture, not
            // every frame.
            sharingCamera.enabled = false;
            Entry.Instance.gameStages.OnStageChanged += GameStages_OnStageChanged;
        }

        private void ShowCurrentBackground() {
			int currentBackgroundId = Entry.Instance.backgroundsStates.Data.CurrentBackgroundId;
			for (int i = 0; i < backgrounds.Count; i++) {
				// Only the background whose list index equals the saved background id stays
				// active, and an id outside the list hides all of them.
				backgrounds[i].SetActive(i == currentBackgroundId);
			}
		}

        private void GameStages_OnStageChanged(GameStages.Stage oldStage, GameStages.Stage newStage) {
            if (newStage == GameStages.Stage.Playing && oldStage == GameStages.Stage.NotInGame) {
                // Frees the previous texture, and clearing the field makes ShareScreenshot refuse
                // until a new capture exists.
                Destroy(capturedScreenshot);
                capturedScreenshot = null;
            }

            // Only completed games are captured, so after an unfinished game there is nothing to
            // share, because the old texture was already cleared when that game began.
            if (newStage == GameStages.Stage.NotInGame && Entry.Instance.gameStages.CompletedLastGame) {
                StartCoroutine(CRCaptureScreenshot());
            }
        }

        private IEnumerator CRCaptureScreenshot ()
        {
            sharingCanvas.SetActive(true);

            // Gives the newly activated canvas one frame before its contents are set and rendered.
            yield return null;

            ShowCurrentBackground();
            SetCurrentModeText();
            shareText.text = Entry.Instance.scoreManager.CurrentScore.ToString();

            SetBallImage();

            sharingCamera.Render();

            RenderTexture sharingTexture = sharingCamera.targetTexture;
            // The texture matches the camera's render texture size. ReadPixels copies from
            // whichever RenderTexture is active, so the target is made active for the read and
            // reset to null afterwards.
            CapturedScreenshot = new Texture2D(sharingTexture.width, sharingTexture.height, TextureFormat.ARGB32, false);
            RenderTexture.active = sharingTexture;
            CapturedScreenshot.ReadPixels(new Rect(0, 0, sharingTexture.width, sharingTexture.height), 0, 0);
            // Apply uploads the read pixels to the texture.
            CapturedScreenshot.Apply();
            RenderTexture.active = null;

            // One more frame passes before the canvas is hidden again.
            yield return null;

            sharingCanvas.SetActive(false);
        }

        private void SetCurrentModeText() {
			switch (Entry.Instance.gameModes.Mode) {
				case GameModes.GameMode.Time:
					modeText.text = "TIME";
					break;
				case GameModes.GameMode.Arcade:
					modeText.text = "ARCADE";
					break;
				case GameModes.GameMode.Wind:
					modeText.text = "WIND";
					break;
				case GameModes.GameMode.Practice:
					modeText.text = "PRACTICE MODE";
					break;

				default:
					throw new System.NotImplementedException();
			}
		}

        private void SetBallImage () {
            int currentBallId = Entry.Instance.ballsManager.Data.CurrentBallId;

            Sprite ballSprite = Entry.Instance.ballsInfo.GetSprite(currentBallId);
            ballImage.sprite = ballSprite;
        }

        public void ShareScreenshot()
        {
            if (CapturedScreenshot == null)
            {
                Debug.Log("ShareScreenshot: FAIL. No captured screenshot.");
                return;
            }

            Analytics.LogEvent("ShowShareNative", 1f, null);

            // Each "[score]" in the message is replaced with the current score, so a score of 42
            // turns each placeholder into 42.
            string formattedMessage = shareMessage.Replace("[score]", Entry.Instance.scoreManager.CurrentScore.ToString());

            MobileNativeShare.ShareTexture2D(CapturedScreenshot, screenshotFilename, formattedMessage, string.Empty);
        }
    }
}
