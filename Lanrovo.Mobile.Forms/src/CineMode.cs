using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Mobile.Common.Interfaces;
using Lanrovo.Framework.Enums;

namespace Lanrovo.Mobile.Forms
{
    /// <summary>
    /// Counts cover only local rewards that are not expired or blacklisted.
    /// </summary>
    public class RewardCounts
    {
        public int Rewards { get; set; }
        public int UnviewedRewards { get; set; }
        public DateTime? LatestUnviewedReward { get; set; }
    }

    public class CineMode
    {
        #region Constants

        private const string UsageDir = "usage";
        private const string CineModeUsageFilePrefix = "CineModeUsage";
        private const string DataDir = "data";
        private const string RewardFilePrefix = "reward";
        private const string DataFileSuffix = ".json";

        #endregion

        #region Constructors

        private readonly IFileHandler _fileHandler;

        /// <summary>
        /// Each call replaces Instance, which is null until the first call.
        /// </summary>
        public static void Initialize(IFileHandler fileHandler)
        {
            Instance = new CineMode(fileHandler);
        }

        private CineMode(IFileHandler fileHandler)
        {
            // Initialize the private file handler
            _fileHandler = fileHandler;
            // Checks the usage directory before SaveUsage writes into it; the result is ignored.
            _fileHandler.DirectoryExists(UsageDir, true);
        }

        #endregion

        #region Properties

        public static CineMode Instance { get; private set; }

        #endregion


        #region Events

        public event EventHandler<RewardCounts> RewardCountsChanged;

        #endregion

        #region Usage

        /// <summary>
        /// Every failure is rethrown as CineModeRecordUsageException, and only RestServiceException
        /// sets ShouldRetry. A failure while saving rewards after the server accepted the usage
        /// also ends in the general catch, so it is not retried. The specific catches must stay
        /// above catch (Exception) or they never run.
        /// </summary>
        public async Task<BaseResponse<CineModeRewards>> RecordUsageAsync(DateTime started, int minutes)
        {
            try
            {
                CineModeClient client = new CineModeClient();
                // CustomerId is null when no customer is present; the device id is always sent.
                MobileIdentifier mobileId = new MobileIdentifier
                {
                    CustomerId = Account.Instance.Customer?.Id,
                    DeviceId = MobileApp.Instance.DeviceId
                };

                var resp = await client.RecordCineModeUsagev2Async(mobileId, started, minutes);

                // Successfully recorded online, save the rewards locally
                await SaveRewardsLocally(resp.Data.Rewards);

                return resp;
            }
            catch (RestResourceConflict x)
            {
                // 4xx error (duplicate record, etc) - seems there's no reason to retry
                throw new CineModeRecordUsageException(started, minutes, false, x);
            }
            catch (RestServiceException x)
            {
                // There was a problem communicating with the server - we will need to try again
                throw new CineModeRecordUsageException(started, minutes, true, x);
            }
            catch (Exception x)
            {
                // Unknown error - we will not keep trying
                throw new CineModeRecordUsageException(started, minutes, false, x);
            }
        }

        /// <summary>
        /// Replays each saved usage file. A file is deleted when it records successfully, fails
        /// without retry, is more than 24 hours old, or cannot be read. Otherwise it stays for the
        /// next pass. Each file has its own try, so one bad file does not stop the rest.
        /// </summary>
        private async Task ProcessFailedUsage()
        {
            if (_fileHandler == null)
            {
                return;
            }

            try
            {
                string[] usageFilenames = _fileHandler.GetFileNames(UsageDir, CineModeUsageFilePrefix + "*" + DataFileSuffix);
                foreach (var usageFilename in usageFilenames)
                {
                    try
                    {
                        string usageJson = _fileHandler.ReadAllText(UsageDir, usageFilename);
                        CineModeUsageRecord usageRecord = JsonConvert.DeserializeObject<CineModeUsageRecord>(usageJson);
                        try
                        {
                            await RecordUsageAsync(usageRecord.Started, usageRecord.Minutes);

                            // There was no exception - delete the file we've processed
                            try
                            {
                                // A failed delete is only logged, and the same usage will be sent
                                // again on the next pass.
                                _fileHandler.DeleteFile(UsageDir, usageFilename);
                            }
                            catch (Exception delEx)
                            {
                                MobileApp.Instance.LogException(delEx);
                            }
                        }
                        catch (CineModeRecordUsageException cmrx)
                        {
                            // Saved was taken from UtcNow, so the age compares like with like. A
                            // file saved 24 hours and 1 minute ago is discarded even when the
                            // failure is retryable.
                            if (!cmrx.ShouldRetry || DateTime.UtcNow - usageRecord.Saved > TimeSpan.FromHours(24))
                            {
                                // We've tried the request, but we should not try it again (most likely a legitimate conflict),
                                // or enough time has passed that trying again is meaningless.
                                // Assume the request is not good, and we should get rid of the file.
                                DiscardUsageFile(usageFilename, null, cmrx);
                            }
                            else
                            {
                                // Another pass at the usage request data is warranted - log any service communication issue for later review
                                MobileApp.Instance.LogException(cmrx);
                            }
                        }
                        catch (Exception recEx)
                        {
                            // There was an unknown error - assume the request isn't any good and delete the file
                            DiscardUsageFile(usageFilename, usageRecord, recEx);
                        }
                    }
                    catch (Exception ex)
                    {
                        // There was a problem with the deserialization or the reading of the file, anyway
                        // the file appears corrupted somehow - delete it
                        DiscardUsageFile(usageFilename, null, ex);
                    }

                }

            }
            catch (Exception ex)
            {
                // There was a problem reading the files
                MobileApp.Instance.LogException(ex);
            }
        }


        /// <summary>
        /// The discard exception is thrown and caught here so it is logged with a stack trace. If
        /// DeleteFile throws, that error is logged instead and the file stays to be tried again.
        /// </summary>
        private void DiscardUsageFile(string usageFile, CineModeUsageRecord usageRecord, Exception innerException)
        {
            try
            {
                // Delete the file so that no additional attempts are made on it
                _fileHandler.DeleteFile(UsageDir, usageFile);

                // Most likely this means the request was bad resulting in a
                // HTTP 4xx (User Error) status code
                if (usageRecord != null)
                {
                    throw new CineModeRewardsDiscardedException(usageRecord.Started, usageRecord.Minutes, DateTime.UtcNow, innerException);
                }
                else
                {
                    throw new CineModeRewardsDiscardedException(DateTime.UtcNow, innerException);
                }
            }
            catch (Exception ex)
            {
                // Record the error.
                MobileApp.Instance.LogException(ex);
            }

        }

        /// <summary>
        /// Runs on the thread pool, so RewardCountsChanged may be raised off the UI thread.
        /// Handlers that touch views must marshal back themselves.
        /// </summary>
        public Task ProcessFailedUsageAsync()
        {
            return Task.Run(() => ProcessFailedUsage());
        }

        /// <summary>
        /// Stores a usage for a later retry. It does nothing without a file handler, and write
        /// errors are only logged.
        /// </summary>
        public void SaveUsage(DateTime started, int minutes)
        {
            if (_fileHandler == null)
            {
                return;
            }

            try
            {
                // Saved is in UTC because the 24-hour cutoff in ProcessFailedUsage compares
                // against DateTime.UtcNow.
                var rec = new CineModeUsageRecord { Started = started, Minutes = minutes, Saved = DateTime.UtcNow };
                string json = JsonConvert.SerializeObject(rec);
                _fileHandler.WriteAllText(UsageDir, GetUsageFilename(started), json);

            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        public bool FailedUsageFilesToProcess()
        {
            if (_fileHandler == null)
            {
                return false;
            }

            return _fileHandler.GetFileNames(UsageDir, CineModeUsageFilePrefix + "*" + DataFileSuffix).Length > 0;
        }


        private class CineModeUsageRecord
        {
            public DateTime Started { get; set; }
            public int Minutes { get; set; }
            public DateTime Saved { get; set; }
        }


        /// <summary>
        /// The name must keep the prefix and suffix to match the pattern that ProcessFailedUsage
        /// and FailedUsageFilesToProcess search for.
        /// </summary>
        private string GetUsageFilename(DateTime started)
        {
            return CineModeUsageFilePrefix + started.ToString("yyMMddmmss") + DataFileSuffix;
        }



        #endregion

        #region Rewards

        /// <summary>
        /// Each reward replaces any local file with the same Id, so a reward already on the device
        /// loses its Viewed time and gets a new Saved time.
        /// </summary>
        public async Task SaveRewardsLocally(List<CineModeReward> rewards)
        {
            foreach (var reward in rewards)
            {
                var localReward = LocalCineModeReward.FromCineModeReward(reward);
                await SaveRewardLocally(localReward);
            }

            SignalRewardCountsChanged();
        }

        /// <summary>
        /// The write is synchronous; the await only keeps the async signature.
        /// </summary>
        private async Task SaveRewardLocally(LocalCineModeReward localReward)
        {
            string rewardJson = JsonConvert.SerializeObject(localReward);
            // One file per reward Id, so saving the same Id overwrites the earlier copy.
            _fileHandler.WriteAllText(DataDir, RewardFilePrefix + localReward.Id + DataFileSuffix, rewardJson);

            await Task.CompletedTask;
        }

        /// <summary>
        /// Online rewards are filtered of blacklisted entries, then merged with local ones.
        /// IncludesOnlineRewards is false only for RestServiceInvocationException, and any other
        /// exception propagates to the caller.
        /// </summary>
        public async Task<MyRewardsResponse> GetRewards()
        {
            MyRewardsResponse myRewardsResp = new MyRewardsResponse();
            try
            {
                CineModeClient client = new CineModeClient();
                MobileIdentifier mobileId = new MobileIdentifier
                {
                    DeviceId = MobileApp.Instance.DeviceId
                };
                // A customer id is sent only when logged in; otherwise the rewards are looked up
                // by device alone.
                if (Account.Instance.IsLoggedIn)
                {
                    mobileId.CustomerId = Account.Instance.Customer.Id;
                }
                else
                {
                    mobileId.CustomerId = null;
                }

                var resp = await client.RewardsAsync(mobileId);

                //If there was no error, then take the online rewards
                myRewardsResp.Rewards.AddRange(resp.Data.Where(x => !IsBlackListed(x)));
                myRewardsResp.IncludesOnlineRewards = true;
            }
            catch (RestServiceInvocationException)
            {
                // This means we're offline, return the local response below
                myRewardsResp.IncludesOnlineRewards = false;
            }

            //Merge the local results with the web response
            MergeLocalRewards(myRewardsResp.Rewards);

            return myRewardsResp;
        }

        /// <summary>
        /// Changes the list in place. A server entry wins over a local copy with the same Id. Local
        /// entries have already had expired and blacklisted rewards removed.
        /// </summary>
        public void MergeLocalRewards(List<CineModeReward> rewards)
        {
            var localRewards = GetLocalRewards();
            foreach (var localReward in localRewards)
            {
                // Is the reward already included in the response? This can be true if the rewards are current
                // (i.e. other devices connected to the internet and downloaded the rewards) and we happen
                // to have rewards cached on this device. The server response takes priority.
                CineModeReward serverReward = rewards.Find(x => x.Id == localReward.Id);

                if (serverReward == null)
                {
                    // It was not in the response, so add it.
                    rewards.Add(localReward);
                }
            }

            // Soonest expiration first; List.Sort is unstable, so ties keep no set order.
            rewards.Sort((x, y) => x.ExpirationDate.CompareTo(y.ExpirationDate));
        }

        /// <summary>
        /// Deletes expired and blacklisted reward files as it reads them, and raises
        /// RewardCountsChanged if any were removed. The raise calls back into this method through
        /// GetRewardCounts. That second pass finds those files gone and raises nothing, which ends
        /// the loop.
        /// </summary>
        public List<LocalCineModeReward> GetLocalRewards()
        {
            bool deletedReward = false;
            List<LocalCineModeReward> localRewards = new List<LocalCineModeReward>();
            if (_fileHandler != null)
            {
                var rewardFilenames = _fileHandler.GetFileNames(DataDir, RewardFilePrefix + "*" + DataFileSuffix);
                foreach (var filename in rewardFilenames)
                {
                    LocalCineModeReward localReward = LoadLocalReward(filename);
                    if (localReward == null)
                    {
                        continue;
                    }

                    // Check expiration date
                    if (localReward.ExpirationDate.Date < DateTime.Now.Date.AddDays(-1))
                    {
                        // Date has expired prior to yesterday, delete the file
                        _fileHandler.DeleteFile(DataDir, filename);
                        deletedReward = true;
                        continue;
                    }

                    //Check to see if we need to delete a blacklisted reward
                    if (IsBlackListed(localReward))
                    {
                        _fileHandler.DeleteFile(DataDir, filename);
                        deletedReward = true;
                        continue;
                    }

                    // Include in list
                    localRewards.Add(localReward);
                }
            }

            if (deletedReward)
            {
                SignalRewardCountsChanged();
            }

            return localRewards;
        }

        /// <summary>
        /// Returns null when the file cannot be read, and that file is deleted.
        /// </summary>
        public LocalCineModeReward GetLocalReward(int rewardId)
        {
            string filename = RewardFilePrefix + rewardId + DataFileSuffix;
            return LoadLocalReward(filename);
        }

        /// <summary>
        /// On any read or parse failure the file is deleted and null is returned.
        /// </summary>
        public LocalCineModeReward LoadLocalReward(string filename)
        {
            LocalCineModeReward reward = null;
            try
            {
                reward = JsonConvert.DeserializeObject<LocalCineModeReward>(_fileHandler.ReadAllText(DataDir, filename));
            }
            catch (Exception)
            {
                // The file could not be read - delete it
                _fileHandler.DeleteFile(DataDir, filename);
            }

            return reward;
        }

        /// <summary>
        /// Null counts as blacklisted. The setting holds one description, which is compared whole
        /// after trimming and ignoring case in the current culture. An empty setting blacklists
        /// nothing.
        /// </summary>
        public bool IsBlackListed(CineModeReward reward)
        {
            if (reward == null)
            {
                return true;
            }

            var blackList = MobileApp.Instance.Settings.CineModeDescriptionBlackList;
            if (!string.IsNullOrEmpty(blackList) && !string.IsNullOrEmpty(reward.Description) &&
                reward.Description.Trim().Equals(blackList.Trim(), StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }

        public string GetDefaultRewardDisclaimer()
        {
            return "Each coupon is valid for one use for a single transaction.  Coupon code and barcode must be visible.  Free items can be upgraded to larger sizes by paying the difference.  Coupon can be used in conjuction with the plastic refillable cup and/or tub.  Not valid with any other combo or offer.  No cash value or exchanges.  Not valid for resale.  To redeem: Coupons ay be redeemed by displaying coupon image on a smart phone.";
        }

        /// <summary>
        /// Viewed is stored in UTC. Counts are re-signalled once after the whole batch, not once
        /// per reward.
        /// </summary>
        public async Task MarkRewardsViewed(IEnumerable<CineModeReward> rewards)
        {
            foreach (var reward in rewards)
            {
                // We must get the local instance, otherwise the local data saved with it would be lost
                var localReward = GetLocalReward(reward.Id);
                if (localReward == null)
                {
                    continue;
                }
                localReward.Viewed = DateTime.UtcNow;
                await SaveRewardLocally(localReward);
            }

            SignalRewardCountsChanged();
        }

        /// <summary>
        /// Handlers run synchronously on the caller's thread, and building the counts reads every
        /// reward file.
        /// </summary>
        private void SignalRewardCountsChanged()
        {
            RewardCountsChanged?.Invoke(this, GetRewardCounts());
        }

        /// <summary>
        /// Reads and may prune local files. LatestUnviewedReward is the newest Saved time among
        /// unviewed rewards, or null when none are unviewed.
        /// </summary>
        public RewardCounts GetRewardCounts()
        {
            var rewards = GetLocalRewards();
            var unviewedRewards = rewards.Where(x => !x.Viewed.HasValue).ToList();
            RewardCounts counts = new RewardCounts
            {
                Rewards = rewards.Count,
                UnviewedRewards = rewards.Count(x => !x.Viewed.HasValue),
                LatestUnviewedReward = unviewedRewards.Any() ? (DateTime?)unviewedRewards.Max(x => x.Saved) : null
            };
            return counts;
        }
        #endregion

        /// <summary>
        /// Rewards starts as an empty list, so callers can add to it without a null check.
        /// </summary>
        public class MyRewardsResponse
        {
            public MyRewardsResponse()
            {
                Rewards = new List<CineModeReward>();
            }
            public bool IncludesOnlineRewards { get; set; }
            public List<CineModeReward> Rewards { get; set; }
        }
    }
}
