using UnityEngine;
using iGUI;
using log4net;

public class HUDFPS : MonoBehaviour
{
	private static ILog LOG = LogManager.GetLogger(typeof(HUDFPS));
	// Attach this to a GUIText or iGUILabel to make a frame rate counter.
	//
	// It calculates frame rate every update interval and displays the
	// value in the text.

	public float updateInterval = 0.5F;

	public bool showMilliseconds;

	public bool showInRelease;

	private float accum; // FPS accumulated over the interval
	private int frames; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	private GUIText m_guiText=null;
	private iGUILabel m_guiLabel=null;

	void Start()
	{
		timeleft = updateInterval;
		
		m_guiText = GetComponent<GUIText>();
		m_guiLabel = GetComponent<iGUILabel>();
		// With neither component present, the script is disabled so Update never runs.
		if (m_guiText == null && m_guiLabel == null)
		{
			LOG.Debug("HUDFPS needs a GUIText or iGUILabel component");
			enabled = false;
			return;
		}
		
		if (!Debug.isDebugBuild && !showInRelease)
		{
			gameObject.active = false;
			if (m_guiLabel != null)
			{
				m_guiLabel.enabled = false;
			}
		}
	}

	void Update()
	{
		timeleft -= Time.deltaTime;
		// Sums per-frame speed scaled by timeScale. For example, 30 frames of 0.0167 s each at
		// scale 1 give accum ≈ 1800, so fps = 60 and mspf ≈ 16.7.
		accum += Time.timeScale / Time.deltaTime;
		++frames;

		// Interval ended - update GUI text and start new interval
		if (timeleft <= 0.0)
		{
			float fps = accum / frames;
			float mspf = 1000.0F * frames / accum;
			DisplayFPS(fps, mspf);
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
	
	private void DisplayFPS(float fps, float mspf)
	{
		// Display the fps, with decimals when it is low
		Color color = Color.white;
		string format;
		// Below 10 fps the text is red, below 30 it is yellow, and both show two decimals.
		// Otherwise it is green with whole numbers.
		if (fps < 10)
		{
			format = "{0:F2} fps";
			color = Color.red;
		}
		else
		{
			if (fps < 30)
			{
				format = "{0:F2} fps";
				color = Color.yellow;
			}
			else
			{
				format = "{0:F0} fps";
				color = Color.green;
			}
		}
		
		string value;
		if (showMilliseconds)
		{
			// {1} is appended only here, so the single-argument format never refers to it.
			format += " : {1:F0} ms";
			value = string.Format(format, fps, mspf);
		}
		else
		{
			value = string.Format(format, fps);
		}
		
		if (m_guiText)
		{
			guiText.text = value;
			guiText.material.color = color;
		}
		
		if (m_guiLabel)
		{
			m_guiLabel.labelColor = color;
			m_guiLabel.label.text = value;
		}
	}
}
