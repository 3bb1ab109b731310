using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Enums {
    /// <summary>
    /// Levels run 1 to 5 with no zero member, so default(BreadcrumbLevel) is not a named value.
    /// LevelAll is 99, outside that range.
    /// </summary>
    public enum BreadcrumbLevel {
        /// <summary>
        /// Breadcrumb Level 1
        /// </summary>
        Level1 = 1,

        /// <summary>
        /// Breadcrumb Level 2
        /// </summary>
        Level2 = 2,

        /// <summary>
        /// Breadcrumb Level 3
        /// </summary>
        Level3 = 3,

        /// <summary>
        /// Breadcrumb Level 4
        /// </summary>
        Level4 = 4,

        /// <summary>
        /// Breadcrumb Level 5
        /// </summary>
        Level5 = 5,

        /// <summary>
        /// Breadcrumb applicable to all the levels
        /// </summary>
        LevelAll = 99
    }
}
