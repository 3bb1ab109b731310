// Stand-in for Shiny.Jobs (not served here): registered jobs kept in memory; nothing runs them in the background.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Shiny.Jobs
{
    public class JobInfo
    {
        public JobInfo(Type jobType, string identifier)
        {
            Type = jobType;
            Identifier = identifier;
        }

        public Type Type { get; }

        public string Identifier { get; }
    }

    public interface IJob
    {
        Task Run(JobInfo jobInfo, CancellationToken cancelToken);
    }

    public interface IJobManager
    {
        void Register(JobInfo jobInfo);

        Task Cancel(string jobName);
    }

    public class InMemoryJobManager : IJobManager
    {
        readonly Dictionary<string, JobInfo> jobs = new Dictionary<string, JobInfo>();

        public void Register(JobInfo jobInfo)
        {
            lock (jobs)
                jobs[jobInfo.Identifier] = jobInfo;
        }

        public Task Cancel(string jobName)
        {
            lock (jobs)
                jobs.Remove(jobName);
            return Task.CompletedTask;
        }
    }
}
