/*
 * Holds the game and input contexts, shares them through a lazily created static instance, and
 * runs every method marked PostConstructor once both contexts exist.
 */
using Entitas;
using Entitas.CodeGenerator.Api;
using System;
using System.Linq;
using System.Reflection;

public class Contexts : IContexts {
    static Contexts _sharedInstance;

    public static Contexts sharedInstance {
        get {
            if (_sharedInstance == null) {
                _sharedInstance = new Contexts();
            }

            return _sharedInstance;
        }
        set { _sharedInstance = value; }
    }

    public GameContext game { get; set; }
    public InputContext input { get; set; }

    public IContext[] allContexts { get { return new IContext[] { game, input }; } }

    public Contexts() {
        game = new GameContext();
        input = new InputContext();

        // GetMethods without binding flags finds only public methods, and each one runs after game
        // and input are assigned, so they are never null inside it.
        var postConstructors = GetType().GetMethods().Where(method =>
            Attribute.IsDefined(method, typeof(PostConstructorAttribute)));

        foreach (var postConstructor in postConstructors) {
            postConstructor.Invoke(this, null);
        }
    }

    public void Reset() {
        // allContexts builds a new array on every read, so it is read once here.
        var contexts = allContexts;
        for (int i = 0; i < contexts.Length; i++) {
            contexts[i].Reset();
        }
    }

    public void CreateContextObserver(IContext context)
    {
    }

    /// <summary>
    /// Called by reflection from the constructor rather than directly.
    /// </summary>
    [PostConstructor]
    public void InitializeContexObservers() {
        CreateContextObserver(game);
        CreateContextObserver(input);
    }
}
