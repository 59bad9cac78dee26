using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using TMPro;

public class PerspectiveButton : MonoBehaviour {

	private void Refresh() {}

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
	}
	public void SetText(string t){
	}
	public void SetIcon(Sprite i){
	}

	private void Awake(){
	}
	private void Start(){
	}

	public void Update(){
	}

	public void Shiny(bool _value){

	}

	public void SetSpacing(int _value){ 
	}

	public void Press(){}

	public void Set(float ratio){

    }

	public void Down(){}
	public void Up(){}

	public void Released(){}

}
