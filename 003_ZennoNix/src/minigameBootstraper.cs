/*
 * Runs the loading screen before the fishing scene. Outside a tournament it first shows an
 * interstitial through ChartboostManager. It then waits for tournament opponents to be gathered,
 * and finally starts the async scene load, updating the label with the percentage. For
 * tournaments, it requests random user profiles that match the unlock level and difficulty, waits
 * frame by frame for either callback, and fills any empty slots with guest profiles.
 */
using log4net;
using Minigame;
using ZennoNix;
using ZennoNix.Resources;
using System;
using System.Collections;
using UnityEngine;

public class MiniGameBootstraper : MonoBehaviour
{
    private static ILog LOG = LogManager.GetLogger(typeof(MiniGameBootstraper));
    /// <summary>
    /// Unity runs Start as a coroutine, so the scene load begins only after competitor gathering
    /// has finished.
    /// </summary>
    private IEnumerator Start()
    {
        if (SceneLoader.GameParams.Tournament == null)
        {
            PresentChartboost();
        }
        iGUICode_minigameBootstrap.getInstance().label1.label.text = Localization.Translate("IDS_WAITING_FOR_COMPETITORS");
        yield return StartCoroutine(CheckGetTournamentCompetitors());
        iGUICode_minigameBootstrap.getInstance().label1.label.text = string.Format(Localization.Translate("IDS_SCENE_LOADING"), 0);
        LoadLevel();
    }

    private void LoadingProgress(float progress)
    {
        // Progress 0.456 shows as 46.
        iGUICode_minigameBootstrap.getInstance().label1.label.text = string.Format(Localization.Translate("IDS_SCENE_LOADING"), Mathf.RoundToInt(progress*100));
    }

    private void LoadLevel()
    {
        ResourceManager.Instance.LoadLevelAsyncFromBundle(SceneLoader.GameParams.SceneName,LoadingProgress);
    }

    private int GetTournamentUnlockLevel(ZennoNix.Catalog.Tournament tournament)
    {
        // Returns the value of the first Level condition found across all variants in order; if
        // none has one, it returns 0.
        ZennoNix.Catalog.UnlockCondition[] variants = tournament.UnlockConditions.ConditionVariants;
        foreach (ZennoNix.Catalog.UnlockCondition cond in variants)
        {
            for (int j = 0; j < cond.Conditions.Length; j++)
            {
                if (cond.Conditions[j] is ZennoNix.Catalog.Level)
                {
                    ZennoNix.Catalog.Level level = cond.Conditions[j] as ZennoNix.Catalog.Level;
                    return level.Value;
                }
            }
        }
        return 0;
    }

    private IEnumerator CheckGetTournamentCompetitors()
    {
        MiniGameParams miniGameParams = SceneLoader.GameParams;
        if (miniGameParams.Tournament != null)
        {
            // One slot per opponent, the player excluded.
            var competitors = new ZennoNix.UserProfile.UPProfile[miniGameParams.Tournament.XmlModel.PlayersNumber - 1];
            int i = 0;
            // Both callbacks set the flag, so the wait below ends on either success or failure.
            bool answerReceived = false;
            GameObjectGameSingleton<UserSessionManager>.GetInstance().GetRandomUserProfiles(miniGameParams.Tournament.XmlModel.PlayersNumber - 1,
                GetTournamentUnlockLevel(miniGameParams.Tournament),
                miniGameParams.Tournament.XmlModel.Difficulty,
                GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile(),
                (obj) =>
                {
                    // Copies at most Profiles.Length entries, limited to the number of opponent
                    // slots.
                    for (; i < Mathf.Min(miniGameParams.Tournament.XmlModel.PlayersNumber - 1, obj.Profiles.Length); i++)
                    {
                        competitors[i] = obj.Profiles[i].Profile;
                    }
                    answerReceived = true;
                },
                (obj) =>
                {
                    LOG.Error("GetRandomUserProfiles failed: " + obj.Code + "/" + obj.ErrorDescription);
                    answerReceived = true;
                });
            // Polls once per frame until a callback runs; with no answer, this loop never ends.
            while (!answerReceived)
            {
                yield return null;
            }

            //if result is less then needed, fill list with guest profiles
            while (i < miniGameParams.Tournament.XmlModel.PlayersNumber - 1)
            {
                var sfUser = new ZennoNix.UserProfile.UPUser("new_user");
                sfUser.Profile.Name = Localization.Translate("IDS_GUEST_PROFILE_NAME");
                // Unity's integer Range excludes the upper bound, so guest levels run from the
                // unlock level up to one below the difficulty.
                sfUser.Profile.Level = UnityEngine.Random.Range(GetTournamentUnlockLevel(miniGameParams.Tournament),
                                                        miniGameParams.Tournament.XmlModel.Difficulty);
                competitors[i] = sfUser.Profile;
                i++;
            }
            // Only set for tournaments; other games leave CompetitorsProfiles untouched.
            miniGameParams.CompetitorsProfiles = competitors;
        }
    }
    private void PresentChartboost()
    {
        GameObjectGameSingleton<ChartboostManager>.GetInstance().Interstitial();
    }
}
