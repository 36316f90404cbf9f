/*
 * Keeps the player's lifetime statistics in one shared instance and stores them in PlayerPrefs
 * under fixed keys. loadData restores whichever keys exist, then starts the OUYA gamer-info
 * request. Each gamer-info callback settles playerName and playerUUID, taking them from the
 * service or from the stored prefs, and then requests receipts. The receipt callbacks decide
 * isFullGame. boughtGame records the purchased identifier together with the current UUID, so the
 * receipt failure and cancel paths can fall back on that record. Suspended-game text is stored on
 * its own as Base64 of its UTF-8 bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[Serializable]
public class StatsManager : OuyaSDK.IRequestGamerInfoListener, OuyaSDK.IRequestReceiptsListener {
		/// <summary>
		/// Created lazily by getInstance and shared by every caller that goes through it.
		/// </summary>
		[NonSerialized]
		public static StatsManager instance ;
		public int enemiesKilled ;
		public int highestScore ;
		public int crystalsCollected ;
		public int highestCrystals ;
		/// <summary>
		/// Starts at 1 while the other counters start at 0, but resetAchievements sets it to 0.
		/// </summary>
		public int highestMultiplier = 1 ;
		public int highestKillStreak ;
		public int numberOfDeaths ;
		public int inGameTime ;
		public int bestGameTime ;
		public int enemyShots ;
		public int hyperKills ;
		public int scorePickups ;
		/// <summary>
		/// Filled by loadData from the stored key, but saveData writes AchievementManager's string,
		/// not this field.
		/// </summary>
		public string achievements = string.Empty ;
		public string playerName = string.Empty ;
		public string playerUUID = string.Empty ;
		/// <summary>
		/// Written by saveData, but loadData never reads it back, so it keeps its initializer
		/// value.
		/// </summary>
		public int version = 101 ;
		/// <summary>
		/// Persisted immediately by setSuspendedGame, because saveData does not write this key.
		/// </summary>
		public int hasSuspendedGame ;
		public string suspendedData = string.Empty ;
		public bool isFullGame ;

		/// <summary>
		/// The first call creates the object; later calls return that same object. If loadData has
		/// not run, its fields still hold their initializer values.
		/// </summary>
		public static StatsManager getInstance ()
		{
				if (instance == null)
						instance = new StatsManager () ;
				return instance ;
		}

		/// <summary>
		/// PlayerPrefs.Save flushes every value set above in one write. output is an empty virtual
		/// hook here.
		/// </summary>
		public virtual void  saveData ()
		{
				PlayerPrefs.SetInt ("BH_enemiesKilled", enemiesKilled) ;
				PlayerPrefs.SetInt ("BH_highestScore", highestScore) ;
				PlayerPrefs.SetInt ("BH_crystalsCollected", crystalsCollected) ;
				PlayerPrefs.SetInt ("BH_highestCrystals", highestCrystals) ;
				PlayerPrefs.SetInt ("BH_highestMultiplier", highestMultiplier) ;
				PlayerPrefs.SetInt ("BH_highestKillStreak", highestKillStreak) ;
				PlayerPrefs.SetInt ("BH_numberOfDeaths", numberOfDeaths) ;
				PlayerPrefs.SetInt ("BH_inGameTime", inGameTime) ;
				PlayerPrefs.SetInt ("BH_bestGameTime", bestGameTime) ;
				PlayerPrefs.SetInt ("BH_enemyShots", enemyShots) ;
				PlayerPrefs.SetInt ("BH_hyperKills", hyperKills) ;
				PlayerPrefs.SetInt ("BH_scorePickups", scorePickups) ;
				PlayerPrefs.SetInt ("BH_version", version) ;
				PlayerPrefs.SetString ("playerName", playerName) ;
				PlayerPrefs.SetString ("playerUUID", playerUUID) ;
				PlayerPrefs.SetString ("BH_achievements", AchievementManager.getInstance ().getAchieved ()) ;
				PlayerPrefs.Save () ;
				output () ;
		}

		/// <summary>
		/// Each field is read only if its key exists, so on a first run the initializer values
		/// survive. It ends in initUUID, so every load also starts the asynchronous identity and
		/// receipt chain.
		/// </summary>
		public virtual void  loadData ()
		{

				if (PlayerPrefs.HasKey ("BH_enemiesKilled")) enemiesKilled = PlayerPrefs.GetInt ("BH_enemiesKilled") ;
				if (PlayerPrefs.HasKey ("BH_highestScore")) highestScore = PlayerPrefs.GetInt ("BH_highestScore") ;
				if (PlayerPrefs.HasKey ("BH_crystalsCollected")) crystalsCollected = PlayerPrefs.GetInt (
						"BH_crystalsCollected") ;
				if (PlayerPrefs.HasKey ("BH_highestCrystals")) highestCrystals = PlayerPrefs.GetInt (
						"BH_highestCrystals") ;
				if (PlayerPrefs.HasKey ("BH_highestMultiplier")) highestMultiplier = PlayerPrefs.GetInt (
						"BH_highestMultiplier") ;
				if (PlayerPrefs.HasKey ("BH_highestKillStreak")) highestKillStreak = PlayerPrefs.GetInt (
						"BH_highestKillStreak") ;
				if (PlayerPrefs.HasKey ("BH_numberOfDeaths")) numberOfDeaths = PlayerPrefs.GetInt (
						"BH_numberOfDeaths") ;
				if (PlayerPrefs.HasKey ("BH_inGameTime")) inGameTime = PlayerPrefs.GetInt ("BH_inGameTime") ;
				if (PlayerPrefs.HasKey ("BH_bestGameTime")) bestGameTime = PlayerPrefs.GetInt ("BH_bestGameTime") ;

				if (PlayerPrefs.HasKey ("BH_enemyShots")) enemyShots = PlayerPrefs.GetInt ("BH_enemyShots") ;
				if (PlayerPrefs.HasKey ("BH_hyperKills")) hyperKills = PlayerPrefs.GetInt ("BH_hyperKills") ;
				if (PlayerPrefs.HasKey ("BH_scorePickups")) scorePickups = PlayerPrefs.GetInt ("BH_scorePickups") ;
				if (PlayerPrefs.HasKey ("playerName")) playerName = PlayerPrefs.GetString ("playerName") ;
				if (PlayerPrefs.HasKey ("playerUUID")) playerUUID = PlayerPrefs.GetString ("playerUUID") ;
				if (PlayerPrefs.HasKey ("BH_achievements")) achievements = PlayerPrefs.GetString ("BH_achievements") ;
				if (PlayerPrefs.HasKey ("hasSuspendedGame")) hasSuspendedGame = PlayerPrefs.GetInt ("hasSuspendedGame") ;

				initUUID () ;
		}

		public virtual void  output ()
		{
		}

		/// <summary>
		/// Zeroes the counters and the achievement string, then saves. Name, UUID and suspended
		/// state are left as they are.
		/// </summary>
		public virtual void  resetAchievements ()
		{
				enemiesKilled = 0 ;
				highestScore = 0 ;
				crystalsCollected = 0 ;
				highestCrystals = 0 ;
				highestMultiplier = 0 ;
				highestKillStreak = 0 ;
				numberOfDeaths = 0 ;
				inGameTime = 0 ;
				bestGameTime = 0 ;
				enemyShots = 0 ;
				hyperKills = 0 ;
				scorePickups = 0 ;
				achievements = string.Empty ;
				saveData () ;
		}

		/// <summary>
		/// The flag is written and flushed at once rather than waiting for saveData.
		/// </summary>
		public virtual void  setSuspendedGame ( int  piSet  )
		{
				hasSuspendedGame = piSet ;
				PlayerPrefs.SetInt ("hasSuspendedGame", hasSuspendedGame) ;
				PlayerPrefs.Save () ;
		}

		/// <summary>
		/// Encodes the text as UTF-8 and then as Base64, and getSuspendedData reverses this. For
		/// example "ab" becomes bytes 0x61 0x62, which is stored as "YWI=".
		/// </summary>
		public virtual void  setSuspendedData ()
		{
				var lstrSendString = string.Empty ;
				lstrSendString = GameManager.getInstance ().getSuspendedData () ;
				var bytes = Encoding.UTF8.GetBytes(lstrSendString) ;
				var lstrBase64 = Convert.ToBase64String(bytes) ;
				PlayerPrefs.SetString ("suspendedData", lstrBase64) ;
				PlayerPrefs.Save () ;
		}

		public virtual string getSuspendedData ()
		{
				// Convert.FromBase64String throws FormatException when the stored text is not
				// valid Base64.
				var lstrSendString = PlayerPrefs.GetString("suspendedData") ;
				var bytes = Convert.FromBase64String(lstrSendString) ;
				return Encoding.UTF8.GetString(bytes) ;
		}
    
		public virtual void  initUUID ()
		{
				// The gamer-info listener is registered before the request so the callback has a
				// target. The receipt listener is registered too, because every gamer-info
				// callback goes on to request receipts through checkFullgame.
				OuyaSDK.registerRequestGamerInfoListener (this) ;
				OuyaSDK.requestGamerInfo () ;
				OuyaSDK.registerRequestReceiptsListener (this) ;
		}

		public virtual void  RequestGamerInfoOnSuccess ( OuyaSDK.GamerInfo  gamerInfo  )
		{
				Debug.LogError ("UUID SUCCESS " + gamerInfo.uuid + " / " + gamerInfo.username) ;
				// The identity from the service replaces the loaded one in memory only; it is
				// written to PlayerPrefs at the next saveData.
				playerUUID = gamerInfo.uuid ;
				playerName = gamerInfo.username ;
				checkFullgame () ;
		}

		public virtual void  RequestGamerInfoOnFailure ( int  errorCode , string  errorMessage  )
		{
				Debug.LogError ("UUID FAILURE " + errorMessage) ;
				// Falls back to the stored name and UUID only when both keys exist; otherwise the
				// values set by loadData stay. Receipts are checked either way.
				if (PlayerPrefs.HasKey ("playerName") && PlayerPrefs.HasKey ("playerUUID")) {
						playerName = PlayerPrefs.GetString ("playerName") ;
						playerUUID = PlayerPrefs.GetString ("playerUUID") ;
				}
				checkFullgame () ;
		}

		public virtual void  RequestGamerInfoOnCancel ()
		{
				Debug.LogError ("UUID CANCEL") ;
				// Same fallback as the failure path, so a cancelled request still reaches the
				// receipt check.
				if (PlayerPrefs.HasKey ("playerName") && PlayerPrefs.HasKey ("playerUUID")) {
						playerName = PlayerPrefs.GetString ("playerName") ;
						playerUUID = PlayerPrefs.GetString ("playerUUID") ;
				}
				checkFullgame () ;
		}


		public virtual void  checkFullgame ()
		{
				Debug.LogError ("checkfullgame") ;
				OuyaSDK.requestReceipts () ;
		}

		public virtual void  RequestReceiptsOnSuccess ( List<OuyaSDK.Receipt>  receipts  )
		{
				Debug.LogError ("Receipts success") ;
				// Sets isFullGame only for a receipt with this identifier and a positive
				// localPrice. Nothing here sets it back to false, so an earlier true stays true.
				foreach (OuyaSDK.Receipt r in receipts) {
						if (r.identifier == "bh_fullgame")
						if (r.localPrice > 0) {
								isFullGame = true ;
						}
				}
		}

		public virtual void  RequestReceiptsOnFailure ( int  errorCode , string  errorMessage  )
		{
				Debug.LogError ("Receipts failure " + errorMessage) ;
				// Uses the local purchase record written by boughtGame. It counts only when the
				// stored UUID equals the current playerUUID, so a record saved under another UUID
				// is ignored.
				if (PlayerPrefs.HasKey ("productiap") && PlayerPrefs.GetString ("productiap") == "bh_fullgame" &&
						PlayerPrefs.HasKey ("productuuid") && PlayerPrefs.GetString ("productuuid") == playerUUID) {
						isFullGame = true ;
				}
		}

		public virtual void  RequestReceiptsOnCancel ()
		{
				Debug.LogError ("Receipts cancel") ;
				if (PlayerPrefs.HasKey ("productiap") && PlayerPrefs.GetString ("productiap") == "bh_fullgame" &&
						PlayerPrefs.HasKey ("productuuid") && PlayerPrefs.GetString ("productuuid") == playerUUID) {
						isFullGame = true ;
				}
		}

		public virtual void  boughtGame ( string  identifier  )
		{
				// Any other identifier is ignored and nothing is stored.
				if (identifier == "bh_fullgame") {
						isFullGame = true ;
						PlayerPrefs.SetString ("productiap", identifier) ;
						PlayerPrefs.SetString ("productuuid", playerUUID) ;
						PlayerPrefs.Save () ;
						Debug.LogError ("boughtGame") ;
				}
		}
}
