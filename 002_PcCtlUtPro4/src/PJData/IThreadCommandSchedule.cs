namespace PJData
{
    /// <summary>
    /// A command run by the schedule: it carries the task's id and run time, which its result
    /// events hand back.
    /// </summary>
    public interface IThreadCommandSchedule
    {
        int ScheduleId { get; }
        System.ValueType ExcDateTime { get; }
    }
}
