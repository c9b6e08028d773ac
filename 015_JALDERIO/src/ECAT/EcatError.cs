namespace JALDERIO.ECAT
{
	static class EcatError
	{
		public static string ToStr( ErrorCode errCode )
		{
			try {
				// Formats the code as four uppercase hex digits with a leading space, so 26
				// becomes " 0x001A".
				return " 0x" + ((ushort) errCode).ToString("X4");
			} catch {
				return "";
			}
		}

		public static string ToMessage( ErrorCode errCode )
		{
			try {
				// Puts the resource text before the same hex form.
				return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0x" + ((ushort) errCode).ToString("X4");
			} catch {
				return "";
			}
		}
	}
}
