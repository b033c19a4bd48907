/*
 * Virtual joystick. Each frame Update reads the first touch and the WASD keys and reports a
 * direction through onInput. When a touch begins, the pad jumps to the touch point converted to
 * canvas coordinates. While the touch is held, GetDirection measures the drag from that start
 * point, rotates the arrow, moves the knob and returns a vector shaped by distanceCurve. On
 * release the pad hides and reports zero. SetInteractive gates touch input, and SetShow decides
 * whether the pad is ever drawn.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Project.UI
{
    public class HeroDirectionPad : MonoBehaviour
    {
        public System.Action<Vector3> onInput;

        [SerializeField]
        private GameObject layoutObj;
        [SerializeField]
        private Image directionImage;
        [SerializeField]
        private Image directionPointImage;
        [SerializeField]
        private AnimationCurve distanceCurve;

        /// <summary>
        /// Cached once in Awake and not recomputed if the screen size changes later.
        /// </summary>
        private Vector2 padSize;
        private float pointImageSizeXHalf;
        private Vector2 minCanvasPosition;
        private Vector2 maxCanvasPosition;

        private Vector2 startDownPoint;
        private bool isShow;
        private bool interactive;

        public void SetInteractive(bool interactive)
        {
            this.interactive = interactive;
        }

        public void SetShow(bool isShow)
        {
            this.isShow = isShow;
        }

        public void SetVisible(bool visible)
        {
            // While isShow is false the layout stays off whatever visible is.
            if (!isShow)
            {
                layoutObj.SetActive(false);
                return;
            }

            layoutObj.SetActive(visible);
        }

        private void Awake()
        {
            // Half of padSize.x is the drag radius used by GetDirection.
            padSize = GetComponent<RectTransform>().rect.size;
            pointImageSizeXHalf = directionPointImage.rectTransform.rect.size.x * 0.5f;

            var canvasScaler = GetComponentInParent<CanvasScaler>();
            // Canvas size in canvas units: the height is the reference height, and the width is
            // the screen width divided by the same factor. For a reference height of 1920 on a
            // 1080×2160 screen, the factor is 1.125 and the width is 960, so x spans −480..480 and
            // y spans −960..960.
            float scaleFactor = Screen.height / canvasScaler.referenceResolution.y;
            Vector2 canvasSize = new Vector2(Screen.width / scaleFactor, canvasScaler.referenceResolution.y);
            minCanvasPosition = canvasSize * -0.5f;
            maxCanvasPosition = minCanvasPosition + canvasSize;

        }

        private void Update()
        {
            MultiTouchInput();
            KeyInput();

        }

        private void MultiTouchInput()
        {
            if (!interactive)
            {
                return;
            }

            // Skips pad input while the EventSystem has a selected UI object.
            if (null != EventSystem.current.currentSelectedGameObject)
            {
                return;
            }

            if (0 < Input.touchCount)
            {
                // Only the touch at index 0 with fingerId 0 drives the pad; other fingers are
                // ignored.
                if (Input.GetTouch(0).fingerId == 0)
                {
                    Touch touch = Input.GetTouch(0);

                    if (touch.phase == TouchPhase.Began)
                    {
                        SetVisible(true);

                        startDownPoint = ConvertScreenPointToAnchorPosition(touch.position);
                        SetPosition(startDownPoint);
                    }
                    else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                    {
                        onInput?.Invoke(GetDirection(startDownPoint, ConvertScreenPointToAnchorPosition(touch.position)));
                    }
                    else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        SetVisible(false);

                        // Reports a zero vector on release.
                        onInput?.Invoke(Vector2.zero);
                    }
                }
            }
        }

        private void SingleTouchInput()
        {
            if (!interactive)
            {
                return;
            }

            if (Input.GetMouseButtonDown(0))
            {
                SetVisible(true);

                startDownPoint = ConvertScreenPointToAnchorPosition(Input.mousePosition);
                SetPosition(startDownPoint);
            }
            else if (Input.GetMouseButton(0))
            {
                onInput?.Invoke(GetDirection(startDownPoint, ConvertScreenPointToAnchorPosition(Input.mousePosition)));
            }
            else if (Input.GetMouseButtonUp(0))
            {
                SetVisible(false);

                onInput?.Invoke(Vector2.zero);
            }
        }

        private void SetPosition(Vector2 position)
        {
            transform.localPosition = position;
        }

        private Vector2 GetDirection(Vector2 startPoint, Vector2 screenPoint)
        {
            Vector2 direction = screenPoint - startPoint;
            float maxAxisRange = padSize.x * 0.5f;
            // The drag length is clamped to the pad radius.
            float magnitude = Mathf.Min(Vector2.Distance(Vector2.zero, direction), maxAxisRange);
            Vector2 normalizedValue = direction.normalized;

            // With the pad hidden, a drag past the radius moves startDownPoint so the finger stays
            // exactly one radius away from it.
            if (!isShow && magnitude == maxAxisRange)
            {
                startDownPoint = screenPoint - (normalizedValue * maxAxisRange);
                SetPosition(startDownPoint);
            }

            float degree = Mathf.Atan2(normalizedValue.y, normalizedValue.x) * Mathf.Rad2Deg;
            // Maps Atan2's −180..180 range to 0..360. The arrow is rotated by degree − 90, so a
            // drag straight up (90°) gives zero rotation.
            degree = (degree + 360f) % 360f;
            directionImage.transform.localRotation = Quaternion.Euler(0, 0, degree - 90);
            // Example: with a radius of 100 and a drag of 50, the curve is evaluated at 0.5. The
            // knob is placed at Lerp(0, 100 − half the knob width, curve) along the direction, and
            // the returned vector has length curveScale.
            float curveScale = distanceCurve.Evaluate(magnitude / maxAxisRange);
            directionPointImage.rectTransform.anchoredPosition = normalizedValue * (Mathf.Lerp(0f, maxAxisRange - pointImageSizeXHalf, curveScale));

            return normalizedValue * curveScale;
        }

        private Vector2 ConvertScreenPointToAnchorPosition(Vector2 screenPoint)
        {
            // Linear map from pixels to canvas coordinates: x = 0 maps to min.x, and x =
            // Screen.width maps to max.x.
            float positionX = Mathf.Lerp(minCanvasPosition.x, maxCanvasPosition.x, screenPoint.x / Screen.width);
            float positionY = Mathf.Lerp(minCanvasPosition.y, maxCanvasPosition.y, screenPoint.y / Screen.height);
            return new Vector2(positionX, positionY);
        }

        private void KeyInput()
        {
            Vector3 direction = Vector3.zero;

            // A takes priority over D and W over S. Diagonals give the unnormalized vector (±1,
            // ±1).
            if (Input.GetKey(KeyCode.A))
            {
                direction.x = -1f;
            }
            else if (Input.GetKey(KeyCode.D))
            {
                direction.x = 1f;
            }

            if (Input.GetKey(KeyCode.W))
            {
                direction.y = 1f;
            }
            else if (Input.GetKey(KeyCode.S))
            {
                direction.y = -1f;
            }

            // Reports only while a key is held, so releasing the keys sends no zero vector.
            if (direction != Vector3.zero)
            {
                onInput?.Invoke(direction);
            }
        }
    }
}
