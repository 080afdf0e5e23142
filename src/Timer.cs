/*
 * Runs an in-game clock from startOfDay to endOfDay, with times given as hhmm integers. The clock
 * advances only while running and is shown as hh:mm in a child TextMesh. When the end time is
 * reached, the clock stops and the end-of-day report is shown once.
 */
using UnityEngine;
using System;

enum TimerState { STOPPED, PAUSED, RUNNING, NOT_STARTED }

public class Timer : MonoBehaviour {
	public int startOfDay=530; //Specified as military time (24h)
	public int endOfDay=1830; //Specified as military time (24h)
	public float realMinutesInDay;
	public int inGameHour;
	public float inGameMinute;
	public float factor; //times faster than real time;
	public EndOfDayReport endReport;
	public bool endReportDisplayed;
	
	private TextMesh clockText;
	private TimerState state;
	
	// Use this for initialization
	void Start () {
		clockText = (TextMesh)GetComponentInChildren(typeof(TextMesh));
		// Game minutes per real second: with 530 and 1830 the day has 780 minutes, so a
		// realMinutesInDay of 13 gives 780 / 780 = 1.
		factor = ((endOfDay/100*60)-((startOfDay/100*60)) + endOfDay%100 - startOfDay%100)/(realMinutesInDay*60); 
		inGameHour = startOfDay/100;
		inGameMinute = startOfDay%100;
		state = TimerState.NOT_STARTED;
		TimeSpan t = new TimeSpan(inGameHour, (int)inGameMinute, 0);
		// Remove(5) keeps hh:mm, e.g. 05:30:00 becomes 05:30.
		clockText.text = String.Format("{0}", t.ToString().Remove(5));
		endReport = FindObjectOfType(typeof(EndOfDayReport)) as EndOfDayReport;
	}
	
	// Update is called once per frame
	void Update () {
		if(state == TimerState.RUNNING) {
			inGameMinute += Time.deltaTime * factor;
			// Past 60, the hour gains the whole hours and the minute count restarts at 0.
			if(inGameMinute >60) {
				inGameHour += (int)(inGameMinute/60f);
				inGameMinute = 0;
			}
			TimeSpan t = new TimeSpan(inGameHour, (int)inGameMinute, 0);
			clockText.text = String.Format("{0}", t.ToString().Remove(5));
		}
		
		// Checked in every state; endReportDisplayed makes the report show only once.
		if(inGameHour >= endOfDay/100 && inGameMinute >=endOfDay%100 &&!endReportDisplayed) {
			endReportDisplayed=true;
			state = TimerState.STOPPED;
			endReport.Show();
			
		}
	
	}
	
	
	public bool PauseTimer() {
		if(state == TimerState.RUNNING) {
			state = TimerState.PAUSED;
			return true;
		}
		return false;
	}
	
	public bool UnPauseTimer() {
		if(state == TimerState.PAUSED) {
			state = TimerState.RUNNING;
			return true;
		}
		return false;
	}
	
	public void StartTimer() {
		if(state == TimerState.NOT_STARTED) {
			state = TimerState.RUNNING;
		}
	}
	
	public void StopTimer() {
		if(state == TimerState.RUNNING) {
			state = TimerState.STOPPED;
		}
	}
	
	public bool IsRunning() {
		if(state == TimerState.RUNNING) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Only the hour and minute carry meaning; the calendar day is fixed.
	/// </summary>
	public DateTime GetTime() {
		return new DateTime(2011,1,11,inGameHour, (int)inGameMinute, 0);
		}
}
