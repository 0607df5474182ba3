using System;




// Placed the code into the global namespace

// you could place this in your own namespace if you like... just make sure to

// call it appropriately (C#3).


static class RandomExtensions

{

    /// <summary>

    /// Shuffles the current array

    /// </summary>

    /// <typeparam name="T">The type of the array.</typeparam>

    /// <param name="rng">The rng.</param>

    /// <param name="array">The array to shuffle.</param>

    public static void Shuffle<T>(this Random rng, T[] array)

    {

        int n = array.Length;

        while (n > 1)

        {

            var k = rng.Next(n--);

            var temp = array[n];

            array[n] = array[k];

            array[k] = temp;

        }

    }

}
