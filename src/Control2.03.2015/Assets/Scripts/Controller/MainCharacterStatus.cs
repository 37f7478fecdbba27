// the numbers of MainCharacter.status: 0 small, 1 big, 2 fire, 3 fly (spins), 4 ice
public enum MainCharacterStatus {
	Small,
	Normal,
	Fire,
	Spin,
	Ice
}
