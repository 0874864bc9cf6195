/*
 * Tests for ThinkGearAchievements: which reading histories earn which achievements, that a single
 * instance reports each achievement only once, that a streak builds across calls, and that a
 * caller's dictionary of earned flags is honoured and updated. Two helpers build histories of
 * eSense readings from attention and meditation pairs. The remaining tests check the
 * resource-backed names and descriptions, reading every achievement string through ResourceHelper,
 * and the byte layout of a raw EEG packet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alchemy.Hardware.Neurosky.ThinkGear;
using Alchemy.Helpers;
using Alchemy.Silverlight.Hardware.Neurosky.Thinkgear;
using Xunit;

namespace Alchemy.Tests
{
    public class ThinkGearAchievementsTests
    {
        /// <summary>
        /// Arguments come in pairs, attention then meditation, one reading per pair; every reading
        /// gets task id 1, a 0 in the second position and eight zero bands.
        /// </summary>
        private static List<EsenseEventArgs> Readings(params int[] attentionMeditation)
        {
            var list = new List<EsenseEventArgs>();
            for (int i = 0; i < attentionMeditation.Length; i += 2)
            {
                list.Add(new EsenseEventArgs(1, 0, attentionMeditation[i], attentionMeditation[i + 1], new uint[8]));
            }
            return list;
        }

        private static List<EsenseEventArgs> Same(int count, int attention, int meditation)
        {
            // Builds count identical readings with the same attention and meditation.
            return Enumerable.Range(0, count).SelectMany(i => Readings(attention, meditation)).ToList();
        }

        [Fact]
        public void SevenTopAttentionReadingsEarnMaxAttentionAndFocusMasterOnce()
        {
            var achievements = new ThinkGearAchievements();
            // Six readings at attention 100 earn nothing; the seventh identical reading tips the
            // check.
            Assert.Empty(achievements.CheckAchievements(Same(6, 100, 60)));

            var list = Same(7, 100, 60);
            // Both achievements come back in this order, and the second call on the same instance
            // and the same list returns nothing.
            Assert.Equal(new List<StandardAchievements> { StandardAchievements.MaxAttention, StandardAchievements.FocusMaster }, achievements.CheckAchievements(list));
            Assert.Empty(achievements.CheckAchievements(list));
        }

        [Fact]
        public void InstantFocusNeedsALowReadingJustBeforeAHighOne()
        {
            // Steady 90s do not count, and neither does a 30 followed by a 60 and then a 90; only
            // a low reading directly before the high one earns InstantFocus.
            Assert.DoesNotContain(StandardAchievements.InstantFocus, new ThinkGearAchievements().CheckAchievements(Same(7, 90, 60)));
            Assert.DoesNotContain(StandardAchievements.InstantFocus, new ThinkGearAchievements().CheckAchievements(Readings(50, 60, 50, 60, 50, 60, 50, 60, 30, 60, 60, 60, 90, 60)));
            Assert.Contains(StandardAchievements.InstantFocus, new ThinkGearAchievements().CheckAchievements(Readings(50, 60, 50, 60, 50, 60, 50, 60, 50, 60, 30, 60, 90, 60)));
        }

        [Fact]
        public void BothAtOneHundredEarnZoneMaster()
        {
            // Six readings at 60/60 are followed by one at 100/100.
            var list = Same(6, 60, 60);
            list.AddRange(Readings(100, 100));
            Assert.Contains(StandardAchievements.ZoneMaster, new ThinkGearAchievements().CheckAchievements(list));
        }

        [Fact]
        public void ScatterbrainStreakBuildsOverCallsThatEachAddOneReading()
        {
            var achievements = new ThinkGearAchievements();
            var list = new List<EsenseEventArgs>();
            // Each of the 29 calls adds one reading at attention 10 without earning Scatterbrain;
            // the 30th call does, because the same instance carries the streak from call to call.
            for (int count = 1; count < 30; count++)
            {
                list.AddRange(Readings(10, 60));
                Assert.DoesNotContain(StandardAchievements.Scatterbrain, achievements.CheckAchievements(list));
            }
            list.AddRange(Readings(10, 60));
            Assert.Contains(StandardAchievements.Scatterbrain, achievements.CheckAchievements(list));
        }

        [Fact]
        public void GivenDictionaryKeepsEarnedFlagsAndIsUpdated()
        {
            // Only MaxAttention is pre-marked, so it is not reported again, and the check writes
            // the newly earned FocusMaster back into this caller's dictionary.
            var earned = EnumHelper.GetEnumValues<StandardAchievements>().ToDictionary(a => a, a => a == StandardAchievements.MaxAttention);
            var found = new ThinkGearAchievements(earned).CheckAchievements(Same(7, 100, 60));
            Assert.Equal(new List<StandardAchievements> { StandardAchievements.FocusMaster }, found);
            Assert.True(earned[StandardAchievements.FocusMaster]);
        }

        [Fact]
        public void NamesAndDescriptionsComeFromTheResources()
        {
            Assert.Equal("Zen Master", ThinkGearAchievements.GetAchievementName(StandardAchievements.ZenMaster));
            Assert.Contains("100", ThinkGearAchievements.GetAchievementDescription(StandardAchievements.ZenMaster));
            // An enum value outside the defined set yields empty strings rather than an exception.
            Assert.Equal("", ThinkGearAchievements.GetAchievementName((StandardAchievements)99));
            Assert.Equal("", ThinkGearAchievements.GetAchievementDescription((StandardAchievements)99));
        }

        [Fact]
        public void ResourceHelperReadsAllAchievementStrings()
        {
            // The localization type is created with nonPublic set to true, so its constructor need
            // not be public.
            var localization = Activator.CreateInstance(typeof(AchievementsLocalization), true);
            Dictionary<string, string> strings = ResourceHelper.GetRecourceStrings(localization);
            // 32 strings is consistent with a name and a description for each of the 16
            // achievements.
            Assert.Equal(32, strings.Count);
            Assert.Equal("Old Timer", strings["OldTimer"]);
            Assert.DoesNotContain(null, strings.Values);
        }
    }

    public class EegSampleTests
    {
        [Fact]
        public void RawEegPacketHoldsValueBigEndianWithChecksum()
        {
            // The value 0x0102 appears big-endian as 01 02; the last byte, 0x7A, is the inverted
            // low byte of 0x80 + 0x02 + 0x01 + 0x02 = 0x85.
            Assert.Equal(new byte[] { 0xAA, 0xAA, 0x04, 0x80, 0x02, 0x01, 0x02, 0x7A }, new EegSample(0x0102).RawEegPacket);
        }
    }
}
