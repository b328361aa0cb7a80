/*
 * Checks that CQbProductKey keeps the id and part class id it is given and throws
 * ArgumentNullException for an empty or null id.
 */
using System;
using Welvidor.RevitCommonUtils;
using Xunit;

namespace UtilsTests
{
	public class CQbProductKeyTests
	{
		[Fact]
		public void keyKeepsItsIdAndRefusesAnEmptyOne()
		{
			CQbProductKey key = new CQbProductKey("PK-1001", 7);
			Assert.Equal("PK-1001", key.id);
			Assert.Equal(7, key.partClassId);
			Assert.Throws<ArgumentNullException>(() => new CQbProductKey("", 7));
			Assert.Throws<ArgumentNullException>(() => new CQbProductKey(null, 7));
		}
	}
}
