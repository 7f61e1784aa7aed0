namespace CommonLib
{
	/// <summary>
	/// CArgument ‚Ì äT Ž¾Å‚·B
	/// </summary>
	public class CArguments
	{
		/// <summary>
		/// “ü—Í‚³‚ê‚½à’èƒfƒ}ƒ“ƒhƒ‰ƒCƒ“
		/// </summary>
		protected string[] m_args;

		/// <param name="args">ˆø”‚Æ‚µ‚Ä“üÍ‚³‚ê‚éˆ—ƒfƒ}ƒ“ƒhƒ‰ƒCƒ“</param>
		public CArguments(string[] args)
		{
			m_args = args;
			
			// Called from both constructors, so an override runs before any derived constructor
			// body and sees m_args already set.
			f_Analyze();
		}

		public CArguments()
		{
			// An empty array rather than null, so Arguments is never null when this constructor is
			// used.
			m_args = new string[0];
			
			f_Analyze();
		}

		protected virtual void f_Analyze()
		{
		}

		public string[] Arguments
		{
			get
			{
				return m_args;
			}
		}

	}
}
