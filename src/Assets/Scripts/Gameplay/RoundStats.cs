/// <summary>
/// Holds one round's counters and turns them into scores. Accuracy is correct shots as a percentage
/// of all shots, and each broken cannon is worth 100/3 points. Quickness scales the time left
/// against the current mission's time from Balance: a 30 s round in a 60 s mission scores 50. Stars
/// need quickness of at least 70, accuracy above 0.7, or two broken cannons.
/// </summary>
public class RoundStats {
		public float roundTime = 0;
		public float shotCount = 0;
		public float correctShotCount = 0;
		public float brockenCannons = 0;
			
		public bool quicknessStartEarned {
			get {
				return quicknessPoints >= 70;
			}
		}
		
		public bool accuracyStarEarned {
			get {
				return correctShotCount / shotCount > 0.7f;
			}
		}
		
		public bool cannonsStarEarned {
			get {
				return brockenCannons >= 2;
			}
		}
		
		public int cannonsPoints {
			get {
				if(brockenCannons == 0) {
					return 0;
				} 
				else {
					return (int)(brockenCannons * 100 / 3);	
				}
				
			}
		}
		
		public int accuracyPoints {
			get {
				if(shotCount == 0) {
					return 0;
				} 
				else {
					return (int)(correctShotCount / shotCount * 100);
				}
				
			}
		}
		
		public int quicknessPoints {
			get {
				float timeForQuick = Balance.instance.getMissionTime(PlayerProfile.getPlayerProgress().currentMission);
				
				int points = (int)(100 / timeForQuick * (timeForQuick - roundTime));
				if(points <= 0) {
					return 0;
				}
				else {
					return points;
				}
				
			}
		}		
	}
