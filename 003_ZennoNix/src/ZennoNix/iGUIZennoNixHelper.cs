/*
 * Formatting helpers for the game's iGUI screens. The time formatter turns seconds into "M:SS", or
 * into "H:MM" from one hour up. It shows −1 as "--:--" and prefixes negative values with a minus.
 * When blinking is on, the colon becomes a space on odd seconds of MainTimer. For example, 125
 * gives "2:05" and 3725 gives "1:02". The weight formatter splits a value into its whole part and
 * the floor of its fraction times 16, so 2.3 gives 2 and 4. It passes both to the IDS_FISH_WEIGHT
 * translation. Images can also be resized to their texture's pixel size.
 */
using System;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using IxleNor;
using UnityEngine;
using iGUI;

namespace ZennoNix
{
    public class iGUIZennoNixHelper
    {

        public static string FormTimeStringWithSeconds(int seconds)
        {
            return FormTimeStringWithSeconds(seconds, true);
        }

        public static string FormTimeStringWithSeconds(int seconds, bool blink)
        {
            if (seconds == -1)
            {
                return "--:--";
            }
            else
            {
                string format;
                if (seconds < 0)
                {
                    seconds = -seconds;
                    if (!blink || MainTimer.Now.Second % 2 == 0)
                    {
                        format = "-{0:d}:{1:d2}";
                    }
                    else
                    {
                        format = "-{0:d} {1:d2}";
                    }
                }
                else
                {
                    if (!blink || MainTimer.Now.Second % 2 == 0)
                    {
                        format = "{0:d}:{1:d2}";
                    }
                    else
                    {
                        format = "{0:d} {1:d2}";
                    }
                }

                TimeSpan ts = TimeSpan.FromSeconds(seconds);
                int min = 0, sec = 0;
                if (ts.TotalHours >= 1.0)
                {
                    min = (int) (ts.TotalHours);
                    sec = ts.Minutes;
                }
                else
                {
                    min = ts.Minutes;
                    sec = ts.Seconds;
                }
                return string.Format(format, min, sec);
            }
        }

        public static void AdjustImageSizeByTextureSize(iGUIImage image) {
            image.setWidth(image.image.width);
            image.setHeight(image.image.height);
        }

        public static string FormatWeightString(float weight)
        {
            var fullpart = (int) weight;
            int ozPart = Mathf.FloorToInt((weight-fullpart)*16.0f);
            return string.Format(Localization.Translate("IDS_FISH_WEIGHT", fullpart, ozPart));
        }
    }
}
