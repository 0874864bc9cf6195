/*
 * Awards achievements from a stream of attention and meditation readings, keeping one earned flag
 * per achievement in a dictionary that a caller can supply. Static switches map each achievement
 * value to its localized name and description. A caller creates one instance, then calls
 * CheckAchievements each time the reading list grows. Each call scans the new readings within the
 * last seven, updates streak counters held in fields, sets flags and returns the achievements
 * first earned in that call. The counters and the marker of the last scanned reading live on the
 * instance, so streaks longer than seven readings only build up when the same instance sees every
 * call.
 */
using System.Collections.Generic;
using Alchemy.Helpers;
using Alchemy.Silverlight.Hardware.Neurosky.Thinkgear;

namespace Alchemy.Hardware.Neurosky.ThinkGear
{
    /// <summary>
    /// Each instance carries its own streak counters and scan marker, so two reading streams fed to
    /// one instance would mix their streaks. A flag that is already true in achievementDictionary
    /// stops that achievement from being checked or returned again.
    /// </summary>
    public class ThinkGearAchievements
    {
        #region Achievement Thresholds and Lengths
        // Ultimately, it'd be nice for people to be able to set these
        // in a user preferences type way, but for ease of use they've
        // just been hard-coded in..
        private const int maxAttentionThreshold = 100;
        private const int maxMeditationThreshold = 100;
        /// <summary>
        /// A Threshold paired with a Length means that many consecutive scanned readings must pass
        /// the threshold. The comparisons are strict, so a reading of exactly 50 counts toward
        /// neither Scatterbrain (below 50) nor Focus Trainee (above 50).
        /// </summary>
        private const int scatterbrainThreshold = 50;
        private const int scatterbrainLength = 30;
        private const int stressedOutThreshold = 50;
        private const int stressedOutLength = 30;
        private const int focusTraineeThreshold = 50;
        private const int focusTraineeLength = 30;
        private const int focusExpertThreshold = 75;
        private const int focusExpertLength = 15;
        /// <summary>
        /// The Master thresholds are tested with == in CheckAchievements, so only a reading of
        /// exactly 100 counts toward them, not a reading above it.
        /// </summary>
        private const int focusMasterThreshold = 100;
        private const int focusMasterLength = 7;
        private const int zenTraineeThreshold = 50;
        private const int zenTraineeLength = 30;
        private const int zenExpertThreshold = 75;
        private const int zenExpertLength = 15;
        private const int zenMasterThreshold = 100;
        private const int zenMasterLength = 7;
        /// <summary>
        /// The instant pair are not a streak. Low and High bound a jump, and the Length of 1 is the
        /// most readings the jump may take, counted from the last reading below Low.
        /// </summary>
        private const int instantFocusLowThreshold = 40;
        private const int instantFocusHighThreshold = 80;
        private const int instantFocusLength = 1;
        private const int instantCalmLowThreshold = 40;
        private const int instantCalmHighThreshold = 80;
        private const int instantCalmLength = 1;

        /// <summary>
        /// Zone achievements need both values past their thresholds on the same reading. Zone
        /// Master's length of 1 means a single reading with both at exactly 100 is enough.
        /// </summary>
        private const int zoneTraineeMeditationThreshold = 50;
        private const int zoneTraineeAttentionThreshold = 50;
        private const int zoneTraineeLength = 15;
        private const int zoneExpertMeditationThreshold = 75;
        private const int zoneExpertAttentionThreshold = 75;
        private const int zoneExpertLength = 7;
        private const int zoneMasterMeditationThreshold = 100;
        private const int zoneMasterAttentionThreshold = 100;
        private const int zoneMasterLength = 1;
        #endregion

        private AchievementsLocalization achievementLocalization = new AchievementsLocalization();

        /// <summary>
        /// Maps each achievement to whether it has been earned. CheckAchievements reads every
        /// achievement it tests through the indexer, so a supplied dictionary missing any of those
        /// keys makes that call throw KeyNotFoundException.
        /// </summary>
        public Dictionary<StandardAchievements, bool> achievementDictionary;

        public ThinkGearAchievements()
        {
            // Starts every achievement as unearned, with one false entry per value that
            // EnumHelper.GetEnumValues yields.
            achievementDictionary = new Dictionary<StandardAchievements, bool>();
            foreach (StandardAchievements sda in EnumHelper.GetEnumValues<StandardAchievements>())
            {
                achievementDictionary.Add(sda, false);
            }
        }

        /// <summary>
        /// A null argument gives the same all-false dictionary as the parameterless constructor.
        /// Otherwise the caller's dictionary is kept by reference, so flags set by
        /// CheckAchievements show up in it directly.
        /// </summary>
        public ThinkGearAchievements(Dictionary<StandardAchievements, bool> _achievementDictionary)
        {
            if (_achievementDictionary == null)
            {
                achievementDictionary = new Dictionary<StandardAchievements, bool>();
                foreach (StandardAchievements sda in EnumHelper.GetEnumValues<StandardAchievements>())
                {
                    achievementDictionary.Add(sda, false);
                }
            }
            else
            {
                achievementDictionary = _achievementDictionary;
            }
        }

        /// <summary>
        /// Returns the localized description for an achievement, or an empty string for any value
        /// that has no case here.
        /// </summary>
        public static string GetAchievementDescription(StandardAchievements sda)
        {
            switch (sda)
            {
                case StandardAchievements.MaxAttention:
                    return AchievementsLocalization.MaxAttentionDescription;
                case StandardAchievements.MaxMeditation:
                    return AchievementsLocalization.MaxMeditationDescription;
                case StandardAchievements.Scatterbrain:
                    return AchievementsLocalization.ScatterbrainDescription;
                case StandardAchievements.StressedOut:
                    return AchievementsLocalization.StressedOutDescription;
                case StandardAchievements.FocusTrainee:
                    return AchievementsLocalization.FocusTraineeDescription;
                case StandardAchievements.FocusExpert:
                    return AchievementsLocalization.FocusExpertDescription;
                case StandardAchievements.FocusMaster:
                    return AchievementsLocalization.FocusMasterDescription;
                case StandardAchievements.ZenTrainee:
                    return AchievementsLocalization.ZenTraineeDescription;
                case StandardAchievements.ZenExpert:
                    return AchievementsLocalization.ZenExpertDescription;
                case StandardAchievements.ZenMaster:
                    return AchievementsLocalization.ZenMasterDescription;
                case StandardAchievements.InstantFocus:
                    return AchievementsLocalization.InstantFocusDescription;
                case StandardAchievements.InstantCalm:
                    return AchievementsLocalization.InstantCalmDescription;
                case StandardAchievements.ZoneTrainee:
                    return AchievementsLocalization.ZoneTraineeDescription;
                case StandardAchievements.ZoneExpert:
                    return AchievementsLocalization.ZoneExpertDescription;
                case StandardAchievements.ZoneMaster:
                    return AchievementsLocalization.ZoneMasterDescription;
                case StandardAchievements.OldTimer:
                    return AchievementsLocalization.OldTimerDescription;
                default: return "";
            }
        }

        /// <summary>
        /// Uses the same mapping as GetAchievementDescription but returns the display name. Both
        /// switches need a case for an achievement to show any text; a value without one gets an
        /// empty string.
        /// </summary>
        public static string GetAchievementName(StandardAchievements sda)
        {
            switch (sda)
            {
                case StandardAchievements.MaxAttention: return AchievementsLocalization.MaxAttention;
                case StandardAchievements.MaxMeditation: return AchievementsLocalization.MaxMeditation;
                case StandardAchievements.Scatterbrain: return AchievementsLocalization.Scatterbrain;
                case StandardAchievements.StressedOut: return AchievementsLocalization.StressedOut;
                case StandardAchievements.FocusTrainee: return AchievementsLocalization.FocusTrainee;
                case StandardAchievements.FocusExpert: return AchievementsLocalization.FocusExpert;
                case StandardAchievements.FocusMaster: return AchievementsLocalization.FocusMaster;
                case StandardAchievements.ZenTrainee: return AchievementsLocalization.ZenTrainee;
                case StandardAchievements.ZenExpert: return AchievementsLocalization.ZenExpert;
                case StandardAchievements.ZenMaster: return AchievementsLocalization.ZenMaster;
                case StandardAchievements.InstantFocus: return AchievementsLocalization.InstantFocus;
                case StandardAchievements.InstantCalm: return AchievementsLocalization.InstantCalm;
                case StandardAchievements.ZoneTrainee: return AchievementsLocalization.ZoneTrainee;
                case StandardAchievements.ZoneExpert: return AchievementsLocalization.ZoneExpert;
                case StandardAchievements.ZoneMaster: return AchievementsLocalization.ZoneMaster;
                case StandardAchievements.OldTimer: return AchievementsLocalization.OldTimer;
                default: return "";
            }
        }

        #region Achievement Hit Counters
        /// <summary>
        /// Each counter holds the length of the current unbroken run of qualifying readings. It
        /// carries across calls and is reset to 0 by the first scanned reading that fails its test.
        /// </summary>
        private int scatterbrainCounter = 0;
        private int stressedOutCounter = 0;
        private int focusTraineeCounter = 0;
        private int zenTraineeCounter = 0;
        private int focusExpertCounter = 0;
        private int zenExpertCounter = 0;
        private int focusMasterCounter = 0;
        private int zenMasterCounter = 0;
        /// <summary>
        /// The instant counters start at 10, above instantFocusLength and instantCalmLength, so the
        /// jump can only be awarded after a reading below the low threshold has been seen. Starting
        /// at 0, a first reading above 80 would make the counter 1 and pass the &lt;= 1 test.
        /// </summary>
        private int instantFocusCounter = 10;
        private int instantCalmCounter = 10;

        private int zoneTraineeCounter = 0;
        private int zoneMasterCounter = 0;
        private int zoneExpertCounter = 0;

        /// <summary>
        /// The newest reading scanned by an earlier call, so that a reading still in the window of
        /// a later call is not counted again.
        /// </summary>
        private EsenseEventArgs lastChecked;
        #endregion

        /// <summary>
        /// Scans the readings among the last 7 of the list that no earlier call has scanned, so a
        /// caller may append one reading per call. Counters persist across calls on this instance,
        /// so streaks run on across calls. Fewer than 7 readings yields an empty list and leaves
        /// every counter unchanged. Each achievement is returned at most once per instance, because
        /// its flag is set to true before it is added.
        /// </summary>
        public List<StandardAchievements> CheckAchievements(List<EsenseEventArgs> list)
        {

            // Collects only the achievements earned during this call, in the order they are met
            // while scanning.
            var achievements = new List<StandardAchievements>();

            if (list.Count >= 7)
            {
                // The window is at most 7 items, so a length above 7 (such as 30 or 15) can only be
                // reached by accumulating over several calls. For example, Scatterbrain needs 30
                // consecutive low readings.
                var items = list.GetRange(list.Count - 7, 7);
                // Drops the readings up to and including lastChecked. Going from 7 to 8 readings,
                // the window holds readings 1 to 7 and lastChecked is reading 6 at window index 5,
                // so 6 items are removed and only reading 7 is scanned. When lastChecked is not in
                // the window, such as on the first call when it is null, LastIndexOf gives -1 and
                // nothing is removed.
                items.RemoveRange(0, items.LastIndexOf(lastChecked) + 1);
                // The marker is the list's last reading, which is also the window's last, so it is
                // set even when the window has nothing new. Readings appended more than 7 at a
                // time fall outside the window and are never scanned.
                lastChecked = list[list.Count - 1];

                foreach (var item in items)
                {
                    // Max Attention
                    if (!achievementDictionary[StandardAchievements.MaxAttention] && item.Attention == maxAttentionThreshold)
                    {
                        achievementDictionary[StandardAchievements.MaxAttention] = true;
                        achievements.Add(StandardAchievements.MaxAttention);

                    }

                    // Max Meditation
                    if (!achievementDictionary[StandardAchievements.MaxMeditation] && item.Meditation == maxMeditationThreshold)
                    {
                        achievementDictionary[StandardAchievements.MaxMeditation] = true;
                        achievements.Add(StandardAchievements.MaxMeditation);
                    }

                    // Scatterbrain
                    if (!achievementDictionary[StandardAchievements.Scatterbrain])
                    {
                        if (item.Attention < scatterbrainThreshold)
                        {
                            // The counter is incremented and then compared with ==, so the 30th
                            // consecutive low reading awards it. The flag set here keeps this
                            // block from running again, so the counter never passes the length.
                            if (++scatterbrainCounter == scatterbrainLength)
                            {
                                achievementDictionary[StandardAchievements.Scatterbrain] = true;
                                achievements.Add(StandardAchievements.Scatterbrain);
                            }
                        }
                        else scatterbrainCounter = 0;
                    }


                    // Stressed Out
                    if (!achievementDictionary[StandardAchievements.StressedOut])
                    {
                        if (item.Meditation < stressedOutThreshold)
                        {
                            if (++stressedOutCounter == stressedOutLength)
                            {
                                achievementDictionary[StandardAchievements.StressedOut] = true;
                                achievements.Add(StandardAchievements.StressedOut);
                            }
                        }
                        else stressedOutCounter = 0;
                    }

                    // Focus Trainee
                    if (!achievementDictionary[StandardAchievements.FocusTrainee])
                    {
                        // Trainee, Expert and Master run separate counters over the same readings.
                        // A run of readings above 75 therefore advances Focus Trainee and Focus
                        // Expert together: 15 such readings award Expert, while Trainee needs 30.
                        if (item.Attention > focusTraineeThreshold)
                        {
                            if (++focusTraineeCounter == focusTraineeLength)
                            {
                                achievementDictionary[StandardAchievements.FocusTrainee] = true;
                                achievements.Add(StandardAchievements.FocusTrainee);
                            }
                        }
                        else focusTraineeCounter = 0;
                    }

                    // Focus Expert
                    if (!achievementDictionary[StandardAchievements.FocusExpert])
                    {
                        if (item.Attention > focusExpertThreshold)
                        {
                            if (++focusExpertCounter == focusExpertLength)
                            {
                                achievementDictionary[StandardAchievements.FocusExpert] = true;
                                achievements.Add(StandardAchievements.FocusExpert);
                            }
                        }
                        else focusExpertCounter = 0;
                    }

                    // Focus Master
                    if (!achievementDictionary[StandardAchievements.FocusMaster])
                    {
                        // Only an exact 100 counts, so this streak needs 7 top readings in a row.
                        if (item.Attention == focusMasterThreshold)
                        {
                            if (++focusMasterCounter == focusMasterLength)
                            {
                                achievementDictionary[StandardAchievements.FocusMaster] = true;
                                achievements.Add(StandardAchievements.FocusMaster);
                            }
                        }
                        else focusMasterCounter = 0;
                    }

                    // Zen Trainee
                    if (!achievementDictionary[StandardAchievements.ZenTrainee])
                    {
                        // The Zen streaks follow the Focus ones exactly but test Meditation
                        // instead of Attention, each with its own counter.
                        if (item.Meditation > zenTraineeThreshold)
                        {
                            if (++zenTraineeCounter == zenTraineeLength)
                            {
                                achievementDictionary[StandardAchievements.ZenTrainee] = true;
                                achievements.Add(StandardAchievements.ZenTrainee);
                            }
                        }
                        else zenTraineeCounter = 0;
                    }

                    // Zen Expert
                    if (!achievementDictionary[StandardAchievements.ZenExpert])
                    {
                        if (item.Meditation > zenExpertThreshold)
                        {
                            if (++zenExpertCounter == zenExpertLength)
                            {
                                achievementDictionary[StandardAchievements.ZenExpert] = true;
                                achievements.Add(StandardAchievements.ZenExpert);
                            }
                        }
                        else zenExpertCounter = 0;
                    }

                    // Zen Master
                    if (!achievementDictionary[StandardAchievements.ZenMaster])
                    {
                        if (item.Meditation == zenMasterThreshold)
                        {
                            if (++zenMasterCounter == zenMasterLength)
                            {
                                achievementDictionary[StandardAchievements.ZenMaster] = true;
                                achievements.Add(StandardAchievements.ZenMaster);
                            }
                        }
                        else zenMasterCounter = 0;
                    }

                    // Instant Focus/Instant Calm
                    if (!achievementDictionary[StandardAchievements.InstantFocus])
                    {
                        // A reading below 40 restarts the count at 0 and any other reading adds 1,
                        // so the counter is the number of readings since the last low one,
                        // including this one.
                        if (item.Attention < instantFocusLowThreshold)
                            instantFocusCounter = 0;
                        else
                            instantFocusCounter++;

                        // Awarded when a reading above 80 comes right after one below 40. Trace:
                        // attention 30 sets the counter to 0, then 85 makes it 1, which is <= 1,
                        // so it is awarded. With 30, 60, 85 the counter reaches 2 at 85 and
                        // nothing is awarded.
                        if (item.Attention > instantFocusHighThreshold && instantFocusCounter <= instantFocusLength)
                        {
                            achievementDictionary[StandardAchievements.InstantFocus] = true;
                            achievements.Add(StandardAchievements.InstantFocus);
                        }

                    }

                    if (!achievementDictionary[StandardAchievements.InstantCalm])
                    {
                        // Applies the same jump test as Instant Focus to Meditation, with its own
                        // counter.
                        if (item.Meditation < instantCalmLowThreshold)
                            instantCalmCounter = 0;
                        else
                            instantCalmCounter++;

                        if (item.Meditation > instantCalmHighThreshold && instantCalmCounter <= instantCalmLength)
                        {
                            achievementDictionary[StandardAchievements.InstantCalm] = true;
                            achievements.Add(StandardAchievements.InstantCalm);
                        }
                    }

                    // Zone Trainee
                    if (!achievementDictionary[StandardAchievements.ZoneTrainee] &&
                        item.Meditation > zoneTraineeMeditationThreshold &&
                        item.Attention > zoneTraineeAttentionThreshold)
                    {
                        // Unlike the other streaks this compares with >=. The else after this
                        // block runs both for a failing reading and for an already earned flag, so
                        // once earned the counter is held at 0.
                        if (++zoneTraineeCounter >= zoneTraineeLength)
                        {
                            achievementDictionary[StandardAchievements.ZoneTrainee] = true;
                            achievements.Add(StandardAchievements.ZoneTrainee);
                        }

                    }
                    else zoneTraineeCounter = 0;

                    // Zone Expert
                    if (!achievementDictionary[StandardAchievements.ZoneExpert] &&
                        item.Meditation > zoneExpertMeditationThreshold &&
                        item.Attention > zoneExpertAttentionThreshold)
                    {
                        // Needs 7 consecutive readings with both values above 75. Each such
                        // reading also passes the Zone Trainee test, so it advances that counter
                        // too.
                        if (++zoneExpertCounter >= zoneExpertLength)
                        {
                            achievementDictionary[StandardAchievements.ZoneExpert] = true;
                            achievements.Add(StandardAchievements.ZoneExpert);
                        }

                    }
                    else zoneExpertCounter = 0;


                    // Zone Master
                    if (!achievementDictionary[StandardAchievements.ZoneMaster] &&
                        item.Meditation == zoneMasterMeditationThreshold &&
                        item.Attention == zoneMasterAttentionThreshold)
                    {
                        // With a length of 1, the first reading where both values are exactly 100
                        // awards Zone Master at once. The same reading also meets Max Attention
                        // and Max Meditation if they are not yet earned.
                        if (++zoneMasterCounter >= zoneMasterLength)
                        {
                            achievementDictionary[StandardAchievements.ZoneMaster] = true;
                            achievements.Add(StandardAchievements.ZoneMaster);
                        }

                    }
                    else zoneMasterCounter = 0;


                }
            }


            return achievements;
        }
    }
}
