/*
 * Checks that crafting and smelting each compute their own ingredient counts. After both
 * initialize and project 33 is marked unlocked, the crafter's first requirement becomes 4, while
 * the smelter's stays at its value from before the unlock.
 */
using EngineHost;
using Xunit;

public class CraftingTests
{
    [Fact]
    public void CraftersMakeItemsAndTakeTheirOwnIngredientDiscount()
    {
        Scene.Load();
        Smelting smelting = Engine.Get<Smelting>();
        Crafting crafting = Engine.Get<Crafting>();
        smelting.SmeltingInitialization();
        crafting.SmeltingInitialization();
        float smeltCount = smelting.ingredientCountRequired[0, 0];

        Engine.Get<Projects>().projectUnlockedBool[33] = true;
        smelting.CalculateAllIngredientCountRequired();
        crafting.CalculateAllIngredientCountRequired();

        Assert.Equal(70, crafting.product[0]);
        Assert.InRange(crafting.ingredient[0, 0], 30, 69);
        Assert.Equal(4f, crafting.ingredientCountRequired[0, 0]);
        Assert.Equal(smeltCount, smelting.ingredientCountRequired[0, 0]);
    }
}
