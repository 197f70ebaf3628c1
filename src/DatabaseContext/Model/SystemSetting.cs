namespace BrariLor.ConnectRepository.DatabaseContext.Model
{
    /// <summary>
    /// Represent a row in the database.
    /// </summary>
    public class SystemSetting
    {
        /// <summary>
        /// Gets or sets the name of the setting.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the system setting value.
        /// </summary>
        public string Value { get; set; }
    }
}
