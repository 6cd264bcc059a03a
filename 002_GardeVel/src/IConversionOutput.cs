namespace GardeVel
	{
    /// <summary>
    /// This ia an interface that allows the user to monitor the progress of conversion
    /// and is notified about warnings printed to the log file
    /// </summary>
	internal interface IConversionOutput {


		/// <summary>
		/// Log an original and changed lines to the output
		/// </summary>
		/// <param name="stav">Title of the log entry</param>
		/// <param name="cisloRadku">The number if the original line</param>
		/// <param name="Radek">Content of the line</param>
		void VypisCislovanyRadekDoLB(string stav, int cisloRadku, string Radek);
		
		/// <summary>
		/// Logs a line to the output
		/// </summary>
		/// <param name="stav">Title of the log entry</param>
		/// <param name="Radek">The content of a line to be logged</param>
		void VypisRadekDoLB(string stav, string Radek);
		
		/// <summary>
		/// Logs additional information to the output (e.g. when a line is deleted, added, etc.)
		/// </summary>
		/// <param name="text">Text to be logged</param>
		void VypisExtraRadekDoLB(string text);
		
		/// <summary>
		/// Updates the progress bar representing the amount of lines already processed
		/// </summary>
		/// <param name="cisloRadku">The number of the current line that is converted</param>
        void AktualizujProgressBar(int cisloRadku);
	}
}
