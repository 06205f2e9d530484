/*
 * Keeps the last four seconds of play as samples of ball and car records, taking one every tenth
 * of a second while the state is Playing. StartReplay stops the match and steps through a copy of
 * that buffer at the same spacing. StopReplay ends the replay, clears the buffer, restarts the
 * match and counts down to Playing, and recording resumes from there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records the ball and the cars during play and, after a goal, plays the last seconds back with
/// the replay camera. Its end, or a tap on the replay, goes on to the kick-off.
/// </summary>
public class Replay : Singleton<Replay>
{
	/// <summary>
	/// About 40 samples fit: four seconds at one sample per 0.1 s.
	/// </summary>
	const float Record_Seconds = 4f;
	const float Sample_Gap = 0.1f;

	internal bool isReplay;
	private bool recording;
	private float nextSample;
	/// <summary>
	/// Each inner list is one sample, and its first record's time dates the whole sample.
	/// </summary>
	private List<List<ReplayRecord>> samples = new List<List<ReplayRecord>>();

	public void Init(GameType type)
	{
		recording = true;
		samples.Clear();
	}

	void LateUpdate()
	{
		if (!recording || isReplay || GameManager.instance.gameState != GameState.Playing || Time.time < nextSample)
			return;
		nextSample = Time.time + Sample_Gap;
		List<ReplayRecord> sample = new List<ReplayRecord>();
		Transform ball = Singleton<PitchManager>.Instance.ballTrans;
		if (ball)
			sample.Add(new BallRecord { time = Time.time, position = ball.position, velocity = ball.rigidbody.velocity, rotation = ball.rotation });
		CarManager cars = Singleton<CarManager>.Instance;
		for (int i = 0; i < cars.redTeam.Length; i++)
			sample.Add(new CarRecord { time = Time.time, carId = i, position = cars.redTeam[i].position, rotation = cars.redTeam[i].rotation });
		for (int i = 0; i < cars.blueTeam.Length; i++)
			sample.Add(new CarRecord { time = Time.time, carId = 10 + i, position = cars.blueTeam[i].position, rotation = cars.blueTeam[i].rotation });
		samples.Add(sample);
		// The sample just added is dated now, so trimming never removes it.
		while (samples[0][0].time < Time.time - Record_Seconds)
			samples.RemoveAt(0);
	}

	public void StartReplay()
	{
		if (samples.Count == 0)
			return;
		isReplay = true;
		GameManager.instance.gameState = GameState.Stop;
		Singleton<CarManager>.Instance.StopCar();
		Singleton<CameraManager>.Instance.SetReplayCamera(Singleton<EventManager>.Instance.eventData.goalData.ballPos);
		GameManager.instance.gameWin.ShowReplayView();
		// A copy is played, so clearing samples leaves the clip unchanged.
		StartCoroutine(Play(new List<List<ReplayRecord>>(samples)));
	}

	IEnumerator Play(List<List<ReplayRecord>> clip)
	{
		foreach (List<ReplayRecord> sample in clip)
		{
			foreach (ReplayRecord record in sample)
				StartCoroutine(record.Apply());
			yield return Yielder.GetWaitForSeconds(Sample_Gap);
		}
		StopReplay();
	}

	/// <summary>
	/// Ends the replay and restarts play from the kick-off after a countdown.
	/// </summary>
	public void StopReplay()
	{
		if (!isReplay)
			return;
		// Stops Play and every record coroutine before the reset, so nothing moves afterwards. The
		// guard above makes a second call do nothing.
		StopAllCoroutines();
		BallRecord.Stop();
		foreach (CarBase car in AllCars())
		{
			if (car.currentRecord != null)
				car.currentRecord.stop = true;
			car.currentRecord = car.lastRecord = null;
		}
		isReplay = false;
		samples.Clear();
		Singleton<CameraManager>.Instance.StopReplayCamera();
		GameManager.instance.gameWin.StopReplayView();
		GameManager.instance.Restart();
		// KickOff starts after StopAllCoroutines, so the countdown is not stopped by it.
		StartCoroutine(KickOff());
	}

	IEnumerable<CarBase> AllCars()
	{
		CarManager cars = Singleton<CarManager>.Instance;
		foreach (CarBase car in cars.redTeamC)
			yield return car;
		foreach (CarBase car in cars.blueTeamC)
			yield return car;
	}

	IEnumerator KickOff()
	{
		GameWin win = GameManager.instance.gameWin;
		GameStateEvent[] countDown = { GameStateEvent.Three, GameStateEvent.Two, GameStateEvent.One };
		foreach (GameStateEvent step in countDown)
		{
			// There is one second before each of Three, Two, One and Go, so Go comes four seconds
			// after the stop.
			yield return Yielder.GetWaitForSeconds(1f);
			win.ShowUIState(step);
			Singleton<AudioManager>.Instance.PlayCountDown();
		}
		yield return Yielder.GetWaitForSeconds(1f);
		win.ShowUIState(GameStateEvent.Go);
		Singleton<AudioManager>.Instance.GameStart_Go();
		GameManager.instance.gameState = GameState.Playing;
		Singleton<EventManager>.Instance.SendEvent(GameEvent.Game_Start);
	}
}
