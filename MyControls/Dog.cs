using System.ComponentModel;
using System.Drawing.Design;

namespace MyControls
{
    /// <summary>
    /// The dog a DogControl shows. DogConverter turns a page attribute such as "Rex,Mutt,3" into
    /// one, and DogEditor paints its breed at design time.
    /// </summary>
    [TypeConverter(typeof(DogConverter))]
    [Editor(typeof(DogEditor), typeof(UITypeEditor))]
    public class Dog
    {
        public Dog(string name, eBreed breed, int age)
        {
            Name = name;
            Breed = breed;
            Age = age;
        }

        public string Name { get; }

        public eBreed Breed { get; }

        public int Age { get; }
    }
}
