namespace TALRIVIA.Common
{
    public static class Enums
    {
        public enum AcceptDecline
        {
            Accept = 1,
            Decline = 2
        }
    }

    /// <summary>
    /// Ids of the down codes seeded into table downcodes.
    /// </summary>
    public enum DownWorkOrder
    {
        NONE = 0,
        PARTIAL_DOWN_AFTER_REPAIR = 1,
        PARTIAL_DOWN_FROM_ISSUE_DATE = 2,
        TOTAL_DOWN_FROM_REPAIR_START_TIME = 3,
        TOTAL_DOWN_IN_LABOR_TIME = 4,
        TOTAL_DOWN_FROM_ISSUE_DATE = 5
    }

    public enum ServiceAreaKey
    {
        ElectroMedicalEquipment = 1
    }

    /// <summary>
    /// Ids of the seeded decline reasons.
    /// </summary>
    public enum DeclinedReasons
    {
        NONE = 0,
        OTHER = 1,
        HIGH_PRIORITY_WO = 2,
        WORKING_AT_ANOTHER_LOCATION = 3,
        OUT_OF_OFFICE = 4
    }

    /// <summary>
    /// Ids of the seeded maintenance intervals.
    /// </summary>
    public enum MaintenanceInterval
    {
        ALWAYS = 0,
        DAILY = 1,
        WEEKLY = 2,
        MONTHLY = 3,
        QUARTERLY = 4,
        SEMI_ANNUAL = 5,
        ANNUAL = 6,
        NEVER = 7
    }

    /// <summary>
    /// Ids of the seeded task outcomes.
    /// </summary>
    public enum WOOption
    {
        NONE = 0,
        PASSED = 1,
        FAILED = 2,
        FAILED_PM_PREVENTABLE = 3,
        SKIPPED = 4,
        NOT_APPLICABLE = 5
    }
}
