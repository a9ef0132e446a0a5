/*
 * Round-trips the saved game data types through protobuf-net in memory and checks that lists,
 * flags, enums and strings come back equal. It also checks that a PopupMessage saved through its
 * base type loads back as its generic kind, and that an enum value is written as its plain number.
 */
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using SerializableData;
using Xunit;

public class DataTests
{
    private static T SaveAndLoad<T>(T aValue)
    {
        MemoryStream lStream = new MemoryStream();
        Serializer.Serialize(lStream, aValue);
        // Serialize leaves the position at the end of the stream, so reading without rewinding
        // would find no data.
        lStream.Position = 0;
        return Serializer.Deserialize<T>(lStream);
    }

    [Fact]
    public void SavedDataLoadsBackEqual()
    {
        // The first entry sets every checked member to a value other than its default, so each one
        // must really travel through the data to pass.
        CurrentBallLevelList lBalls = SaveAndLoad(new CurrentBallLevelList { myList = new List<CurrentBallLevel> { new CurrentBallLevel { myCurrentIndex = 2, myOnTimer = true, myIsLocked = true, myState = ShopLevelState.WAITING, myLockKey = "apex" }, new CurrentBallLevel { myCurrentIndex = 5 } } });
        Assert.Equal(new[] { 2, 5 }, lBalls.myList.ConvertAll(b => b.myCurrentIndex));
        Assert.Equal("apex", lBalls.myList[0].myLockKey);
        Assert.True(lBalls.myList[0].myOnTimer && lBalls.myList[0].myIsLocked);
        Assert.Equal(ShopLevelState.WAITING, lBalls.myList[0].myState);

        ExerciseList lExercises = SaveAndLoad(new ExerciseList { myList = new List<CurrentExerciseLevel> { new CurrentExerciseLevel { myCurrentIndex = 1, myReadyToBeRetrieved = true, myState = ShopLevelState.EQUIPPED } } });
        Assert.True(lExercises.myList[0].myReadyToBeRetrieved);
        Assert.Equal(ShopLevelState.EQUIPPED, lExercises.myList[0].myState);

        PopupMessage<GymPopupMessage> lGym = SaveAndLoad(new PopupMessage<GymPopupMessage> { Value = new GymPopupMessage { myExercise = GymExercises.FOCUS, myLocation = "Gym" } });
        Assert.Equal(GymExercises.FOCUS, lGym.Value.myExercise);
        Assert.Equal("Gym", lGym.Value.myLocation);
    }

    [Fact]
    public void APopupMessageLoadsBackAsItsOwnKind()
    {
        PopupMessage lSaved = new PopupMessage<BallPopupMessage> { Value = new BallPopupMessage { myBallBrand = BallBrands.OLYMP, myBallIndex = 3, myItem = "Skin" } };
        // T is inferred as PopupMessage here, so the concrete PopupMessage<BallPopupMessage> and
        // its value type must be recovered from the data itself.
        PopupMessage lLoaded = SaveAndLoad(lSaved);
        Assert.IsType<PopupMessage<BallPopupMessage>>(lLoaded);
        Assert.Equal(typeof(BallPopupMessage), lLoaded.ItemType);
        BallPopupMessage lValue = Assert.IsType<BallPopupMessage>(lLoaded.ValueUntyped);
        Assert.Equal(BallBrands.OLYMP, lValue.myBallBrand);
        Assert.Equal(3, lValue.myBallIndex);
    }

    [Fact]
    public void ShopLevelStatesAreSavedAsTheirNumbers()
    {
        MemoryStream lStream = new MemoryStream();
        Serializer.Serialize(lStream, new CurrentExerciseLevel { myState = ShopLevelState.EQUIPPED });
        // By the protobuf wire format, 4 << 3 is the key of field 4 with varint wire type 0, and 6
        // is EQUIPPED's number. No other member is written for this value.
        Assert.Equal(new byte[] { 4 << 3, 6 }, lStream.ToArray());
    }
}
