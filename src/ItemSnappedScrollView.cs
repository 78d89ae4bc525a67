/*
 * Sizes a slider and its content row so that each slider step moves the row by one item width, an
 * item being a pageSize fraction of a reference width. Setup reapplies this from the current child
 * count in LateUpdate for a few frames after each enable.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class ItemSnappedScrollView : MonoBehaviour {

	[SerializeField]
	private RectTransform fullWidthReference;
	[SerializeField]
	private RectTransform content;

	[SerializeField]
	private int pageSize = 3;
	[SerializeField]
	private int firstPageSize = 2;
    [Space]
	[SerializeField]
	private int iterations = 2;

	private Slider slider;
	private RectTransform rectTransform;
	private int iterationsCount = 0;

	void Awake () {
		this.slider = GetComponent<Slider>();
		this.rectTransform = GetComponent<RectTransform>();
	}

	void OnEnable() {
		this.iterationsCount = this.iterations;
	}

	void LateUpdate () {
		// Counts down from iterations to 0 inclusive, so the default of 2 runs Setup three times.
		if (this.iterationsCount >= 0) {
			Setup();
			iterationsCount--;
		}
	}

	private void Setup() {
		// For example, width 900 with pageSize 3 gives 300 per item; 10 children with
		// firstPageSize 2 give maxValue 7, slider width 2100 and content width 3000.
		var pageWidth = this.fullWidthReference.sizeDelta.x / this.pageSize;
		var itemCounts = this.content.transform.childCount;

		this.slider.minValue = 0;
		this.slider.maxValue = itemCounts - firstPageSize - 1;
		var sliderSizeDelta = this.rectTransform.sizeDelta;
		sliderSizeDelta.x = this.slider.maxValue * pageWidth;
		this.rectTransform.sizeDelta = sliderSizeDelta;

		var contentSizeDelta = this.content.sizeDelta;
		contentSizeDelta.x = itemCounts * pageWidth;
		this.content.sizeDelta = contentSizeDelta;

		this.content.anchorMin = new Vector2(0.5f, 0.5f);
		this.content.anchorMax = new Vector2(0.5f, 0.5f);
		var contentSizePivot = this.content.pivot;
		contentSizePivot.x = 0.0f;
		this.content.pivot = contentSizePivot;
		var contentAnchoredPosition = this.content.anchoredPosition;
		// Center anchors with a left pivot put the content's left edge this far left of the
		// parent's center: -600 in that example.
		contentAnchoredPosition.x = -(this.firstPageSize * pageWidth);
		this.content.anchoredPosition = contentAnchoredPosition;
	}
}
