/// <summary>
/// GetFibOf shifts (a, b) to (b, a + b) n times and returns a. So n = 3 returns 3, and n ≤ 0
/// returns 1.
/// </summary>
public static class FibUtil {
	//1, 1, 2, 3, 5, ... for n = 0, 1, 2, 3, 4, ...
	public static int GetFibOf (int n) {
		int a = 1, b = 1;
		for (int i = 0; i < n; i++) {
			int next = a + b;
			a = b;
			b = next;
		}
		return a;
	}
}
