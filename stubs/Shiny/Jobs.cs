// Stand-in for Shiny.Jobs (not served here): registered jobs kept in memory; they run when the host
// gives the app background time, as the phone would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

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

        Task RunAll(CancellationToken cancelToken = default);
    }

    public static class JobServiceExtensions
    {
        // Registered with the job manager when it is created.
        public static void RegisterJob(this IServiceCollection services, JobInfo jobInfo) => services.AddSingleton(jobInfo);
    }

    public class InMemoryJobManager : IJobManager
    {
        readonly Dictionary<string, JobInfo> jobs = new Dictionary<string, JobInfo>();
        readonly IServiceProvider services;

        public InMemoryJobManager(IServiceProvider services, IEnumerable<JobInfo> registered)
        {
            this.services = services;
            foreach (var jobInfo in registered)
                Register(jobInfo);
        }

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

        // Each registered job runs once, in turn, built from the container as Shiny builds it.
        public async Task RunAll(CancellationToken cancelToken = default)
        {
            List<JobInfo> due;
            lock (jobs)
                due = jobs.Values.ToList();
            foreach (var jobInfo in due)
            {
                Console.WriteLine($"[Job] {jobInfo.Identifier}");
                await ((IJob)ActivatorUtilities.GetServiceOrCreateInstance(services, jobInfo.Type)).Run(jobInfo, cancelToken);
            }
        }
    }
}
