// The start program: the host's part (placeholder content, frames in real time, keys, printed texts).
public static class Program
{
	public static int Main(string[] args)
	{
		return 0;
	}
}
