using System;
using Xunit;

public class MenuTests
{
	[Fact]
	public void EveryMenuMapsToItsClassAndBack()
	{
		for (eMenu menu = 0; menu < eMenu.Invalid; menu++)
		{
			string name = Menu.getMenuName(menu);
			Type type = typeof(MenuBase).Assembly.GetType(name);
			Assert.True(type != null && type.IsSubclassOf(typeof(MenuBase)), menu + " -> " + name);
			Assert.Equal(menu, Menu.getMenuType(name));
		}
		Assert.Equal(eMenu.Invalid, Menu.getMenuType("Menu_Nothing"));
	}
}
