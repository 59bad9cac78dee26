/*
 * Draws a raised button whose body sinks when pressed and rises when let go. Refresh rebuilds the
 * visuals from the public fields. Awake hooks a ButtonEventTrigger on the body. Down and Up set a
 * target height ratio of 0 or 1, and Update eases toward it in unscaled time, so the animation
 * keeps running when timeScale is 0. Letting go also fires the Button's onClick. An optional shine
 * strip sweeps across on a repeating delay.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using TMPro;

public class PerspectiveButton : MonoBehaviour {

	private void Refresh() {
		background.color = color;
		// Lerping toward black by darkenRatio scales each RGB channel. For example, 0.3 keeps 70%
		// of each channel.
		shadowFill.color = Color.Lerp(color, Color.black, darkenRatio);
		shadow.effectColor = shadowFill.color;
		outlineImage.color = outlineColor;
		outlineRT.sizeDelta = Vector2.one * (outlineWidth * 2f);
		if (legacy) textLegacy.text = content;
		else text.text = content;
		iconImage.sprite = icon;
		// Layout groups skip inactive children, so a missing icon takes no room.
		iconImage.gameObject.SetActive(icon != null);
		layout.padding.left = layout.padding.right = padding;
		layout.spacing = spacing;
	}

	public RectTransform self;
	public RectTransform body;
	public RectTransform outlineRT;
	public RectTransform shinyRT;

	public Image background;
	public Image shadowFill;
	public Image iconImage;
	public Image outlineImage;

	public Shadow shadow;
	public HorizontalLayoutGroup layout;
	public TMP_Text text;
	public Text textLegacy;
	public Button button;

	public Color color;
	public float darkenRatio;

	public float height;
	public float roundness;
	public float speed;
	public float ratio;

	public Color outlineColor;
	public float outlineWidth;

	public string content;
	public Sprite icon;

	public int padding;
	public int spacing;
	public bool legacy;

	public System.Action down;
	public System.Action up;

	public bool shinyAtStart;
	public float shinyDuration;
	public float shinyDelay;

	private bool isShiny;
	private bool isShinyWaiting;
	private float shinyTimer;
	private bool isDown;
	private float target;
	private float currentHeight;
	private ButtonEventTrigger trigger;

    public void SetColor(Color c) {
		color = c;
		Refresh();
	}
	public void SetText(string t){
		content = t;
		Refresh();
	}
	public void SetIcon(Sprite i){
		icon = i;
		Refresh();
	}

	private void Awake(){
		trigger = body.gameObject.AddComponent<ButtonEventTrigger>();
		trigger.down += Down;
		trigger.up += Up;
		trigger.released += Released;
	}
	private void Start(){
		Refresh();
		// Starts fully raised, with no animation.
		target = 1f;
		Set(target);
		Shiny(shinyAtStart);
	}

	public void Update(){
		// Each frame closes a speed×dt share of the gap. At speed 10 and 60 fps that is about 17%
		// per frame, and Lerp clamps at 1.
		Set(Mathf.Lerp(ratio, target, speed * Time.unscaledDeltaTime));
		if (!isShiny) return;
		shinyTimer += Time.unscaledDeltaTime;
		if (isShinyWaiting) {
			// Waits shinyDelay before each sweep, then restarts the timer so the sweep begins at
			// the left edge.
			if (shinyTimer < shinyDelay) return;
			isShinyWaiting = false;
			shinyTimer = 0f;
		}
		// Moves from one width left to one width right across shinyDuration. It is centred at the
		// halfway point.
		shinyRT.anchoredPosition = new Vector2(Mathf.Lerp(-self.rect.width, self.rect.width, shinyTimer / shinyDuration), 0f);
		if (shinyTimer >= shinyDuration) {
			isShinyWaiting = true;
			shinyTimer = 0f;
		}
	}

	public void Shiny(bool _value){
		isShiny = _value;
		// Clears the wait so the sweep starts at once.
		isShinyWaiting = false;
		shinyTimer = 0f;
		shinyRT.gameObject.SetActive(_value);
	}

	public void SetSpacing(int _value){ 
		spacing = _value;
		Refresh();
	}

	public void Press(){
		button.onClick.Invoke();
	}

	public void Set(float ratio){
		this.ratio = ratio;
		// At ratio 1 the body rises by the full height and the shadow drops by the same amount. At
		// ratio 0 both are flat.
		currentHeight = height * ratio;
		body.anchoredPosition = new Vector2(0f, currentHeight);
		shadow.effectDistance = new Vector2(0f, -currentHeight);
    }

	public void Down(){
		isDown = true;
		target = 0f;
		down?.Invoke();
	}
	public void Up(){
		isDown = false;
		target = 1f;
		up?.Invoke();
	}

	/// <summary>
	/// Only the release triggers onClick. Down and Up just animate and fire the down and up
	/// actions.
	/// </summary>
	public void Released(){
		Press();
	}

}
